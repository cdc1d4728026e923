namespace Shared
{
    /// <summary>
    /// What the choose-IP popup opens with: the address and port to show, and whether they failed.
    /// </summary>
    public class ChooseIpPrefs
    {
        public bool isInvalid { get; private set; }
        public string ipAddress { get; private set; }
        public int port { get; private set; }

        public ChooseIpPrefs(bool isInvalid, string ipAddress, int port)
        {
            this.isInvalid = isInvalid;
            this.ipAddress = ipAddress;
            this.port = port;
        }
    }
}
