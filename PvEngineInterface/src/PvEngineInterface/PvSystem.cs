using System;
using SunYear;

namespace PvEngineInterface
{
    /// <summary>
    /// Module object for defining PvModule-specific traits
    /// </summary>
    public sealed class PvModule
    {
        /// <summary>
        /// No-arg constructor for PvModule
        /// </summary>
        public PvModule()
        {
        }

        /// <summary>
        /// Definition Index of Module
        /// </summary>
        public int ModuleDefinitionIndex
        {
            // This indexes the module definition list passed to ComputeSystemAc and must stay
            // within its bounds.
            set { mModuleDefinitionIndex = value; }
            get { return mModuleDefinitionIndex; }
        }

        /// <summary>
        /// Index of Insolation plane, AOI, shading
        /// </summary>
        public int AnnualInsolationPlaneIndex
        {
            // This selects which plane in the annual insolation data applies to this module, so
            // modules on the same plane share one index.
            set { mAnnualInsolationPlaneIndex = value; }
            get { return mAnnualInsolationPlaneIndex; }
        }

        /// <summary>
        /// Hourly shading probability of Module
        /// </summary>
        public ISunYear<float[]> ShadingProbability
        {
            // Left null unless assigned; consumers should check before reading hourly values.
            set { mShadingProbability = value; }
            get { return mShadingProbability; }
        }

        //Definition Index of Module
        private int mModuleDefinitionIndex;

        //Index of Insolation plane, AOI, shading
        private int mAnnualInsolationPlaneIndex;

        //Hourly shading probability of Module
        private ISunYear<float[]> mShadingProbability;

    }

    /// <summary>
    /// Representation of a string of PvModules
    /// </summary>
    public sealed class PvString
    {
        /// <summary>
        /// Constructor for PvString, given number of modules in string
        /// </summary>
        /// <param name="numMods"></param>
        public PvString(int numMods)
        {
            // The array is sized here but every slot starts null; callers must fill each module
            // before simulating. A negative count throws.
            mModules = new PvModule[numMods];
        }

        /// <summary>
        /// PvModules in this string
        /// </summary>
        public PvModule[] Modules
        {
            // Read-only reference: the module count is fixed by the constructor, though individual
            // slots stay writable.
            get { return mModules; }
        }

        /// <summary>
        /// indicates that this string is using Solar Magic-generated
        /// shading probabilities.
        /// </summary>
        public bool UsesSolarMagic
        {
            // Defaults to false, so strings not explicitly marked are treated as not using those
            // shading probabilities.
            get { return mUsesSolarMagic; }
            set { mUsesSolarMagic = value; }
        }

        //PvModules in this string
        private PvModule[] mModules;

        //indicates if this string is using Solar Magic-generated
        //shading probabilities.
        private bool mUsesSolarMagic;


    }

   /// <summary>
   /// Representation of a PvInverter
   /// </summary>
   public sealed class PvInverter
    {
        /// <summary>
        /// Constructor for Inverter, given number of PvStrings connected
        /// </summary>
        /// <param name="numStrings"></param>
        public PvInverter(int numStrings)
        {
            // Slots start null and the string count cannot change afterwards; each PvString must
            // be assigned by the caller.
            mPvStrings = new PvString[numStrings];
        }

        /// <summary>
        /// Index of Definition in Database
        /// </summary>
        public int InverterDefinitionIndex
        {
            // This indexes the inverter definition list passed to ComputeSystemAc.
            set { mInverterDefinitionIndex = value; }
            get { return mInverterDefinitionIndex; }
        }

        /// <summary>
        /// PvStrings attached to this Inverter
        /// </summary>
        public PvString[] PvStrings
        {
            get { return mPvStrings;  }
        }

        /// <summary>
        /// Hourly AC output of the Inverter (in Watts)
        /// </summary>
        public ISunYear<float> HourlyAcOutput
        {
            // Null until a simulation or caller assigns a series.
            set { mHourlyAcOutput = value; }
            get { return mHourlyAcOutput; }
        }

        /// <summary>
        /// Individual Inverter-specific derate factor
        /// </summary>
        public double Derate
        {
            // The field starts at 1.00 so an inverter with no derate set keeps its output
            // unscaled, assuming the factor multiplies output.
            set { mDerate = value; }
            get { return mDerate;  }
        }

        //Index of Definition in Database
        private int mInverterDefinitionIndex;

        //PvStrings attached to this Inverter
        private PvString[] mPvStrings;

        //Hourly AC output of the Inverter (in Watts)
        private ISunYear<float> mHourlyAcOutput;

        //Individual Inverter-specific derate factor
        private double mDerate = 1.00;
   }

    /// <summary>
    /// Representation of System-level specifics
    /// </summary>
    public sealed class PvSystem
    {
        /// <summary>
        /// Constructor for entire PvSystem, given number of inverters connected
        /// </summary>
        /// <param name="numInverters"></param>
        public PvSystem(int numInverters)
        {
            // As with strings and modules, the inverter slots start null and the array length is
            // fixed here.
            mPvInverters = new PvInverter[numInverters];
        }

        /// <summary>
        /// PvInverters located in this system
        /// </summary>
        public PvInverter[] PvInverters
        {
            get { return mPvInverters; }
        }

        private PvInverter[] mPvInverters;
    }
}
