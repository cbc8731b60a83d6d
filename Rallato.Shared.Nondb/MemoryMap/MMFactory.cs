using System.Collections.Generic;

namespace Rallato.Shared.Nondb.MemoryMap
{
    /// <summary>
    /// Named values that a module publishes for the chart engines (the presenter and the chart put
    /// their window handle under "3dcharthandle"); a later value under a name replaces the earlier one.
    /// </summary>
    public sealed class MMFactory
    {
        private static readonly MMFactory instance = new MMFactory();
        private readonly Dictionary<string, object> objects = new Dictionary<string, object>();

        private MMFactory()
        {
        }

        public static MMFactory Instance
        {
            get { return instance; }
        }

        public void AddObject(string name, object value)
        {
            lock (objects)
                objects[name] = value;
        }
    }
}
