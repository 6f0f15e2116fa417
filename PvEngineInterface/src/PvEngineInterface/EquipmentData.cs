using System;

namespace PvEngineInterface
{
    /// <summary>
    /// Representation of data used in PVEngine
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class EquipmentData<T>
    {
        /// <summary>
        /// Constructor for data with defined value and DataType
        /// </summary>
        /// <param name="value"></param>
        /// <param name="type"></param>
        public EquipmentData(T value, DataType type)
        {
            // Both fields are set together so the value always carries a marker of where it came
            // from.
            mValue = value;
            mDataType = type;
        }

        /// <summary>
        /// Default constructor for non-nullable datatype
        /// </summary>
        public EquipmentData()
        {
        }

        /// <summary>
        /// Constructor with default value, defaults the value and sets
        /// datatype to DefaultData
        /// </summary>
        /// <param name="defaultValue"></param>
        public EquipmentData(T defaultValue)
        {
            // A value supplied without a type is always marked DefaultData, so callers can tell
            // defaults apart from user-set values.
            mValue = defaultValue;
            mDataType = DataType.DefaultData;
        }

        /// <summary>
        /// If a variable of type EquipmentData<T> is implicitly cast into type T.
        /// Alowing an equipment to be simulated without explicitly accessing EquipmentData.Value
        /// </summary>
        /// <param name="equipData"></param>
        /// <returns></returns>
        public static implicit operator T(EquipmentData<T> equipData)
        {
            // A null EquipmentData throws NullReferenceException here, so callers must hold an
            // instance before relying on the implicit conversion.
            return equipData.mValue;
        }
        
        /// <summary>
        /// The variable stored in this object
        /// </summary>
        public T Value
        {
            // Setting Value leaves Type unchanged; a caller replacing a defaulted value with a
            // user value must also update Type.
            set { mValue = value; }
            get { return mValue; }
        }

        /// <summary>
        /// The type of data represented.
        /// </summary>
        public DataType Type
        {
            set { mDataType = value; }
            get { return mDataType; }
        }

        /// <summary>
        /// Three Types of Data: Data - user set value, can be trusted. 
        /// DefaultData - user was lazy, defaults to a recommended value. 
        /// NoData - Data exists, but isn't valid or of a known type (ie. for a null section of data)
        /// </summary>
        public enum DataType { Data, DefaultData, NoData }
        

        /// <summary>
        /// Under the no-argument constructor this stays default(T) and the type stays Data, the
        /// first enum member, even though no value was supplied.
        /// </summary>
        private T mValue;
        private DataType mDataType;


    }

}
