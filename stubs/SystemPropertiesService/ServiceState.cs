// Stand-in for HP's SystemPropertiesService: the machine state that it answers from, read from a JSON file.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace SystemPropertiesStandIn
{
    public sealed class ServiceState
    {
        public string Version { get; set; } = "1.21.0.0";
        public int SMode { get; set; }
        public bool HasBeenInSMode { get; set; }
        public int RegistrationState { get; set; }
        public uint SleepState { get; set; }
        public List<string> InstalledPackageFamilyNames { get; set; } = new List<string>();
        public Dictionary<string, string> MachineRegistration { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> UserRegistration { get; set; } = new Dictionary<string, string>();
        public bool McAfeeStubExecuted { get; set; }

        public static ServiceState Load(string path)
        {
            return JsonConvert.DeserializeObject<ServiceState>(File.ReadAllText(path));
        }
    }
}
