namespace Ixvevo.Bridge.Client.Error
{
    public static class ErrorParser
    {
        // Windows sets this bit on error codes that an application defines itself.
        private const int ApplicationDefinedBit = 0x20000000;

        /// <summary>
        /// The status that a service returns for one of its own codes.
        /// </summary>
        public static int ServiceApplicationErrorCode(int code)
        {
            // Example: code 5 gives 0x20000005; a code that already has the bit is returned
            // unchanged.
            return ApplicationDefinedBit | code;
        }
    }
}
