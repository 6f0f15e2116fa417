/*
 * Picks a concrete MountingModelController subclass from the runtime type of a mounting model and
 * creates it by reflection. The lookup table is built lazily on the first call, and creation
 * passes the model and the parent scenario controller as constructor arguments.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Windows.Media.Media3D;

using ManagedCore;
using System.Windows;
using System.Linq.Expressions;
using _3DTools;

namespace ManagedGui
{
    class MountingModelControllerFactory
    {
        /// <summary>
        /// Maps model types to controller types. It stays null until the first CreateController
        /// call, and ShedRoofMountingModel is the only model type mapped.
        /// </summary>
        static Dictionary<Type, Type> ControllerTypes;

        static void InitialiseControllerTypes()
        {
            if (ControllerTypes == null)
            {
                ControllerTypes = new Dictionary<Type, Type>();
                ControllerTypes.Add(typeof(ShedRoofMountingModel), typeof(ManagedGui.ShedRoofModelController));
            }
        }

        public static ManagedGui.MountingModelController CreateController(Mounting3dModel model, ManagedGui.ScenarioController parentScenarioController)
        {
            InitialiseControllerTypes();

            // The exact runtime type is looked up, so a subclass of a mapped model type finds no
            // entry and causes the exception below.
            Type modelType = model.GetType();
            if (!ControllerTypes.ContainsKey(modelType))
            {
                throw new Exception("Controller type could not be found for model type!");
            }

            // The argument order must match a controller constructor taking (Mounting3dModel,
            // ScenarioController), otherwise Activator throws MissingMethodException.
            Object[] parameters = new Object[2];
            parameters[0] = model;
            parameters[1] = parentScenarioController;

            // The as cast gives null rather than throwing if the created type is not a
            // MountingModelController.
            ManagedGui.MountingModelController controller = Activator.CreateInstance(ControllerTypes[modelType], parameters) as ManagedGui.MountingModelController;

            return controller;
        }
    }
}
