using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace NORVOLOR.Intel.IPP
{
    /// <summary>
    /// Exception that returns status from failed Intel® IPP function calls.
    /// </summary>
    [Serializable]
    public class IppException : Exception
    {
        /// <summary>
        /// Creating this exception first thing still triggers IPP initialisation, since the status
        /// constructor asks the native library for a message string.
        /// </summary>
        static IppException()
        {
            // ensure IPP is initialised
            IppUtils.Init();
        }
        
        /// <summary>
        /// Initialises a new instance of the <see cref="IppException"/> class.
        /// </summary>
        public IppException() : base()
        {
            // Without a native status the generic Error value is recorded, so IppResult never
            // stays at its default.
            this.IppResult = IppStatus.Error;
        }
        
        /// <summary>
        /// Initialises a new instance of the <see cref="IppException"/> class
        /// with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public IppException(string message) : base(message)
        {
            this.IppResult = IppStatus.Error;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IppException"/> class
        /// with a specified error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception, or <see langword="null" /> 
        /// if no inner exception is specified.</param>
        public IppException(string message, Exception innerException) : base(message, innerException)
        {
            this.IppResult = IppStatus.Error;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IppException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext" /> that contains contextual information about the source or destination.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="info" /> parameter is null.</exception>
        /// <exception cref="SerializationException">The class name is null or <see cref="Exception.HResult" /> is zero (0).</exception>
        protected IppException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.IppResult = (IppStatus)info.GetInt32(nameof(IppResult));
        }

        /// <summary>
        /// Stores the exception's data, with <see cref="IppResult"/>, for serialization.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> that receives the serialized object data.</param>
        /// <param name="context">The <see cref="StreamingContext" /> of the destination.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(nameof(IppResult), (int)this.IppResult);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IppException"/> class with a specified status returned
        /// from an Intel® IPP function.
        /// </summary>
        /// <param name="status">The status returned from an Intel® IPP function.</param>
        public IppException(IppStatus status) : base(IppUtils.GetMessageForIppStatus(status))
        {
            // The message comes from the native status table, while the raw status is kept here so
            // callers can branch on it.
            this.IppResult = status;
        }

        /// <summary>
        /// Gets the status the Intel® IPP function returned.
        /// </summary>
        public IppStatus IppResult { get; }
    }
}
