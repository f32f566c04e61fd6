using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace AnarchyEngine.Core.Storage
{
    /// <summary>
    /// Lets the player pick the storage device that the game saves to, and tells the game when
    /// one was picked, when the selector was cancelled and when the device was lost. Handlers of
    /// the last two set EventResponse to Prompt to ask the player again.
    /// </summary>
    public class StorageDeviceManager : GameComponent
    {
        #region member variables

        protected StorageDevice myDevice;
        protected PlayerIndex myPlayer = PlayerIndex.One;

        #endregion

        #region events

        public event EventHandler DeviceSelected;
        public event EventHandler<StorageDeviceEventArgs> DeviceSelectorCanceled;
        public event EventHandler<StorageDeviceEventArgs> DeviceDisconnected;

        #endregion

        #region getters & setters

        /// <summary>
        /// Null until a device has been selected, and again after ClearDevice.
        /// </summary>
        public StorageDevice Device
        {
            get { return myDevice; }
        }

        /// <summary>
        /// The player whom the selector asks.
        /// </summary>
        public PlayerIndex Player
        {
            get { return myPlayer; }
            set { myPlayer = value; }
        }

        #endregion

        #region methods

        public void PromptForDevice()
        {
            Guide.BeginShowStorageDeviceSelector(myPlayer, new AsyncCallback(DeviceSelectorClosed), null);
        }

        public void ClearDevice()
        {
            myDevice = null;
        }

        public override void Update(GameTime gameTime)
        {
            // A device that was selected and is gone now is forgotten, and the game is told.
            if (myDevice != null && !myDevice.IsConnected)
            {
                myDevice = null;
                Respond(DeviceDisconnected);
            }

            base.Update(gameTime);
        }

        private void DeviceSelectorClosed(IAsyncResult result)
        {
            myDevice = Guide.EndShowStorageDeviceSelector(result);

            if (myDevice != null)
            {
                if (DeviceSelected != null)
                    DeviceSelected(this, EventArgs.Empty);
            }
            else
            {
                Respond(DeviceSelectorCanceled);
            }
        }

        /// <summary>
        /// Raises an event and asks for a device again when a handler says so.
        /// </summary>
        private void Respond(EventHandler<StorageDeviceEventArgs> handler)
        {
            StorageDeviceEventArgs args = new StorageDeviceEventArgs();

            if (handler != null)
                handler(this, args);

            if (args.EventResponse == StorageDeviceSelectorEventResponse.Prompt)
                PromptForDevice();
        }

        #endregion

        #region constructors

        public StorageDeviceManager(Microsoft.Xna.Framework.Game game)
            : base(game)
        {
        }

        #endregion
    }
}
