using Shared;

namespace MivaLin.ServiceAgent
{
    /// <summary>
    /// Server warning codes, compared as ints with a SmartWarning's code.
    /// </summary>
    public class SmartErrorCode
    {
        public enum Warning
        {
            /// <summary>
            /// The order needs a reason before it can be pushed; the response lists the reasons.
            /// </summary>
            OrderScanError = SmartException.ReasonRequiredExceptionCode,
            CustomerDuplicated = SmartException.UserAlreadyExistsExceptionCode,
            /// <summary>
            /// The order is not tied to this device; the response still carries it.
            /// </summary>
            DeviceIDNotAffected = SmartException.DeviceNotFoundExceptionCode
        }
    }
}
