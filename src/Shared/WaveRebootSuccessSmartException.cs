namespace Shared
{
    public class WaveRebootSuccessSmartException : SmartException
    {
        /// <summary>
        /// Info level: the wave was rebooted.
        /// </summary>
        public WaveRebootSuccessSmartException() : base(WaveRebootedSuccessExceptionCode, ExceptionLevel.Info) { }
    }
}
