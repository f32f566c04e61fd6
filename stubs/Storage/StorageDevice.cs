// Stands in for XNA 3.1's Microsoft.Xna.Framework.Storage.StorageDevice: a folder on this
// machine, <local application data>/SavedGames/<game>, where <game> is the entry assembly's name
// unless a name is given. It is always connected.
using System.IO;
using System.Reflection;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        private readonly string path;

        /// <summary>
        /// gameName null: the name of the entry assembly.
        /// </summary>
        public StorageDevice(string gameName)
        {
            if (string.IsNullOrEmpty(gameName))
            {
                Assembly entry = Assembly.GetEntryAssembly();
                gameName = entry == null ? "Game" : entry.GetName().Name;
            }
            path = System.IO.Path.Combine(
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData, System.Environment.SpecialFolderOption.DoNotVerify),
                "SavedGames", gameName);
        }

        public bool IsConnected
        {
            get { return true; }
        }

        /// <summary>
        /// The sub-folder titleName of the device's folder, created if it does not exist.
        /// </summary>
        public StorageContainer OpenContainer(string titleName)
        {
            string containerPath = System.IO.Path.Combine(path, titleName);
            Directory.CreateDirectory(containerPath);
            return new StorageContainer(containerPath);
        }
    }
}
