// Stands in for XNA 3.1's Microsoft.Xna.Framework.Storage.StorageContainer: a folder that
// StorageDevice.OpenContainer has created. Path is the folder; Dispose has nothing to release.
using System;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageContainer : IDisposable
    {
        private readonly string path;

        internal StorageContainer(string path)
        {
            this.path = path;
        }

        public string Path
        {
            get { return path; }
        }

        public void Dispose()
        {
        }
    }
}
