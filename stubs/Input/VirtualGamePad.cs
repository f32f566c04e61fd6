// Stands in for the Xbox 360 controller, which these machines lack: an SDL virtual game controller
// attached in the SDL2 library that MonoGame loads (libSDL2-2.0.so.0), so that MonoGame's own
// GamePad.GetState(PlayerIndex.One) reports it. Once a frame its buttons, sticks (full deflection)
// and triggers follow keys that the game itself does not read (README, "Controller stand-in"), and
// the rumble that the game asks for through GamePad.SetVibration is printed when it changes.
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Microsoft.Xna.Framework.Input
{
    public class VirtualGamePad : GameComponent
    {
        #region SDL
        private const string SdlLibrary = "libSDL2-2.0.so.0";
        private const ushort SDL_VIRTUAL_JOYSTICK_DESC_VERSION = 1;
        private const ushort SDL_JOYSTICK_TYPE_GAMECONTROLLER = 1;
        private const short AxisMin = -32768;
        private const short AxisMax = 32767;

        // SDL_GameControllerAxis; SDL's axis Y is negative upwards.
        private const int AxisLeftX = 0, AxisLeftY = 1, AxisRightX = 2, AxisRightY = 3, AxisTriggerLeft = 4, AxisTriggerRight = 5;

        // SDL_VirtualJoystickDesc, version 1 (SDL 2.24 and later).
        [StructLayout(LayoutKind.Sequential)]
        private struct SDL_VirtualJoystickDesc
        {
            public ushort version, type, naxes, nbuttons, nhats, vendor_id, product_id, padding;
            public uint button_mask, axis_mask;
            public IntPtr name, userdata, Update, SetPlayerIndex, Rumble, RumbleTriggers, SetLED, SendEffect;
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int RumbleCallback(IntPtr userdata, ushort low, ushort high);

        [DllImport(SdlLibrary)]
        private static extern int SDL_JoystickAttachVirtualEx(ref SDL_VirtualJoystickDesc desc);

        [DllImport(SdlLibrary)]
        private static extern IntPtr SDL_JoystickOpen(int deviceIndex);

        [DllImport(SdlLibrary)]
        private static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        [DllImport(SdlLibrary)]
        private static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);

        [DllImport(SdlLibrary)]
        private static extern IntPtr SDL_GetError();

        [DllImport(SdlLibrary)]
        private static extern int SDL_NumJoysticks();

        [DllImport(SdlLibrary)]
        private static extern int SDL_JoystickGetDeviceInstanceID(int deviceIndex);

        [DllImport(SdlLibrary)]
        private static extern int SDL_JoystickInstanceID(IntPtr joystick);

        [DllImport(SdlLibrary)]
        private static extern int SDL_JoystickDetachVirtual(int deviceIndex);
        #endregion

        #region Mapping
        // The keys, and the buttons (sticks and triggers as their Buttons directions) they hold.
        private static readonly (Keys Key, Buttons Button)[] keyMap =
        {
            (Keys.D1, Buttons.A), (Keys.D2, Buttons.B), (Keys.D3, Buttons.X), (Keys.D4, Buttons.Y),
            (Keys.D5, Buttons.Start), (Keys.D6, Buttons.Back),
            (Keys.D7, Buttons.LeftShoulder), (Keys.D8, Buttons.RightShoulder),
            (Keys.D9, Buttons.LeftTrigger), (Keys.D0, Buttons.RightTrigger),
            (Keys.I, Buttons.LeftThumbstickUp), (Keys.K, Buttons.LeftThumbstickDown),
            (Keys.J, Buttons.LeftThumbstickLeft), (Keys.L, Buttons.LeftThumbstickRight),
            (Keys.Home, Buttons.RightThumbstickUp), (Keys.End, Buttons.RightThumbstickDown),
            (Keys.Delete, Buttons.RightThumbstickLeft), (Keys.PageDown, Buttons.RightThumbstickRight),
            (Keys.G, Buttons.DPadUp), (Keys.B, Buttons.DPadDown), (Keys.V, Buttons.DPadLeft), (Keys.N, Buttons.DPadRight),
        };

        // The buttons and their SDL_GameControllerButton numbers (15 buttons: A .. DPAD_RIGHT).
        private const ushort ButtonCount = 15;
        private static readonly (Buttons Button, int SdlButton)[] buttonMap =
        {
            (Buttons.A, 0), (Buttons.B, 1), (Buttons.X, 2), (Buttons.Y, 3), (Buttons.Back, 4), (Buttons.Start, 6),
            (Buttons.LeftShoulder, 9), (Buttons.RightShoulder, 10),
            (Buttons.DPadUp, 11), (Buttons.DPadDown, 12), (Buttons.DPadLeft, 13), (Buttons.DPadRight, 14),
        };
        #endregion

        // Static, so the delegate SDL calls stays alive as long as the process (SDL may still call
        // it while the game shuts down, after the component is gone).
        private static readonly RumbleCallback rumbleCallback = OnRumble;
        private static string lastRumble;

        private IntPtr joystick;

        public VirtualGamePad(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// For tests: buttons held down as well as those whose keys are down.
        /// </summary>
        public Buttons Held { get; set; }

        /// <summary>
        /// Attaches the controller; MonoGame has initialised SDL by now and opens it as a game
        /// controller when SDL reports the device added.
        /// </summary>
        public override void Initialize()
        {
            SDL_VirtualJoystickDesc desc = new SDL_VirtualJoystickDesc
            {
                version = SDL_VIRTUAL_JOYSTICK_DESC_VERSION,
                type = SDL_JOYSTICK_TYPE_GAMECONTROLLER,
                naxes = 6,
                nbuttons = ButtonCount,
                Rumble = Marshal.GetFunctionPointerForDelegate(rumbleCallback),
            };
            int deviceIndex = SDL_JoystickAttachVirtualEx(ref desc);
            if (deviceIndex >= 0)
                joystick = SDL_JoystickOpen(deviceIndex);
            if (joystick == IntPtr.Zero)
                throw new InvalidOperationException("The virtual game controller could not be attached: " + Marshal.PtrToStringUTF8(SDL_GetError()));
            Game.Exiting += (sender, e) => Detach();

            base.Initialize();
        }

        /// <summary>
        /// Sets the controller from the keys (and Held); SDL applies it at its next event poll.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            KeyboardState keyboard = Keyboard.GetState();
            Buttons down = Held;
            foreach ((Keys key, Buttons button) in keyMap)
            {
                if (keyboard.IsKeyDown(key))
                    down |= button;
            }

            foreach ((Buttons button, int sdlButton) in buttonMap)
                SDL_JoystickSetVirtualButton(joystick, sdlButton, (byte)((down & button) != 0 ? 1 : 0));

            SetStick(AxisLeftX, down, Buttons.LeftThumbstickLeft, Buttons.LeftThumbstickRight);
            SetStick(AxisLeftY, down, Buttons.LeftThumbstickUp, Buttons.LeftThumbstickDown);
            SetStick(AxisRightX, down, Buttons.RightThumbstickLeft, Buttons.RightThumbstickRight);
            SetStick(AxisRightY, down, Buttons.RightThumbstickUp, Buttons.RightThumbstickDown);
            SDL_JoystickSetVirtualAxis(joystick, AxisTriggerLeft, (down & Buttons.LeftTrigger) != 0 ? AxisMax : AxisMin);
            SDL_JoystickSetVirtualAxis(joystick, AxisTriggerRight, (down & Buttons.RightTrigger) != 0 ? AxisMax : AxisMin);

            base.Update(gameTime);
        }

        /// <summary>
        /// Unplugs the controller when the game ends, so a later game in the same process does not
        /// see it, with whatever it held.
        /// </summary>
        private void Detach()
        {
            int id = SDL_JoystickInstanceID(joystick);
            for (int i = 0; i < SDL_NumJoysticks(); i++)
            {
                if (SDL_JoystickGetDeviceInstanceID(i) == id)
                    SDL_JoystickDetachVirtual(i);
            }
        }

        private void SetStick(int axis, Buttons down, Buttons negative, Buttons positive)
        {
            short value = 0;
            if ((down & negative) != 0)
                value = AxisMin;
            else if ((down & positive) != 0)
                value = AxisMax;
            SDL_JoystickSetVirtualAxis(joystick, axis, value);
        }

        // SDL's Rumble callback. The game sets the vibration every frame (and SDL resends it), so
        // only a change in what would be printed is printed.
        private static int OnRumble(IntPtr userdata, ushort low, ushort high)
        {
            string rumble = string.Format(CultureInfo.InvariantCulture, "Rumble: low {0:0.00} high {1:0.00}", low / 65535f, high / 65535f);
            if (rumble != lastRumble)
            {
                lastRumble = rumble;
                Console.WriteLine(rumble);
            }
            return 0;
        }
    }
}
