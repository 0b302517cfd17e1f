using System;
using System.Runtime.Serialization;
using NationalInstruments.InstrumentFramework.Debug;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Thrown when an operation requires that a resource be configured first.
    /// </summary>
    [Serializable]
    public sealed class InstrumentConfigurationIncompleteException : InstrumentFrameworkException
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentConfigurationIncompleteException"/> class.
        /// </summary>
        public InstrumentConfigurationIncompleteException() 
        {           
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentConfigurationIncompleteException"/> class.
        /// </summary>
        /// <param name="message"> The message. </param>           
        public InstrumentConfigurationIncompleteException(string message)
            : base(message)
        {           
        }        
       
	    /// <summary>
	    /// Initializes a new instance of the <see cref="InstrumentConfigurationIncompleteException"/> class.
	    /// </summary>
	    /// <param name="message"> The message. </param>
	    /// <param name="innerException"> The inner exception. </param>				
        public InstrumentConfigurationIncompleteException(string message, Exception innerException)
            : base(message, innerException)
        {           
        }

	    /// <summary>
	    /// Rebuilds the exception from serialized data. The class is marked Serializable, so this
	    /// constructor keeps the base class's data intact when the exception is deserialized.
	    /// </summary>
	    private InstrumentConfigurationIncompleteException(SerializationInfo serializationInfo, StreamingContext streamingContext)
		    : base(serializationInfo,streamingContext)
	    {
	    }

        #endregion Construction
    }
}
