/*
 * Holds one pressure type together with a name and a value string, all set by the constructor; the
 * fields stay public and writable.
 */
using System;
using Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices.HPCTask
{
    internal class PressureTypeDict
    {
        public PressureType Type;
        public string Name;
        public string Value;
        public PressureTypeDict(PressureType type, string name, string value)
        {
            Type = type;
            Name = name;
            Value = value;
        }
    }
}
