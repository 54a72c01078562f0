// Stand-in for the Windows Firewall COM classes HNetCfg.FwPolicy2 and HNetCfg.FWRule (FirewallAPI.dll): keeps the rules in the local file FirewallRegeln.txt beside the exe instead of the system's firewall. Compiled into the ServerManager, which holds the NetFwTypeLib interfaces.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NetFwTypeLib;

namespace HNetCfg
{
    public class FwPolicy2 : INetFwPolicy2
    {
        /// <summary>
        /// Always reports the private profile, whereas the Windows FwPolicy2 reports the profiles
        /// currently active on the machine.
        /// </summary>
        public int CurrentProfileTypes => 2; // NET_FW_PROFILE2_PRIVATE
        public INetFwRules Rules => new FwRules();
    }

    public class FWRule : INetFwRule2
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public int Protocol { get; set; }
        public string LocalPorts { get; set; }
        public NET_FW_RULE_DIRECTION_ Direction { get; set; }
        public bool Enabled { get; set; }
        public int Profiles { get; set; }
    }

    class FwRules : INetFwRules
    {
        static readonly string datei = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FirewallRegeln.txt");

        static List<FWRule> Lies() => !File.Exists(datei) ? new List<FWRule>() : File.ReadAllLines(datei).Select(z => z.Split('\t')).Select(f => new FWRule
        {
            Name = f[0], Description = f[1], Protocol = int.Parse(f[2]), LocalPorts = f[3],
            Direction = (NET_FW_RULE_DIRECTION_)int.Parse(f[4]), Enabled = bool.Parse(f[5]), Profiles = int.Parse(f[6])
        }).ToList();

        static void Schreibe(IEnumerable<FWRule> regeln) => File.WriteAllLines(datei,
            regeln.Select(r => string.Join("\t", r.Name, r.Description, r.Protocol, r.LocalPorts, (int)r.Direction, r.Enabled, r.Profiles)));

        public void Add(INetFwRule rule) => Schreibe(Lies().Concat(new[] { (FWRule)rule }));

        public void Remove(string Name)
        {
            var regeln = Lies();
            regeln.Remove(regeln.FirstOrDefault(r => r.Name == Name));
            Schreibe(regeln);
        }

        public IEnumerator GetEnumerator() => Lies().GetEnumerator();
    }
}
