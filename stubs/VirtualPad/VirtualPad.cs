// Device stand-in: when GAMEENGINE2D_VIRTUAL_PAD=1, plugs one virtual game controller into the SDL
// library MonoGame loads, as the assembly loads, so Game1 sees a connected pad and runs the game's
// logic; Game1's keyboard mapping then drives player slot 0. Leave the variable unset with a real pad.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace GameEngine2D.Stubs
{
    static class VirtualPad
    {
        const string SDL = "libSDL2-2.0.so.0";
        const int SDL_INIT_JOYSTICK = 0x200;
        const int SDL_JOYSTICK_TYPE_GAMECONTROLLER = 1;

        [ModuleInitializer]
        internal static unsafe void Attach()
        {
            if (Environment.GetEnvironmentVariable("GAMEENGINE2D_VIRTUAL_PAD") != "1")
            {
                return;
            }
            // The same places MonoGame looks, in the same order, so both get one library.
            string dir = AppContext.BaseDirectory;
            IntPtr sdl;
            if (!NativeLibrary.TryLoad(Path.Combine(dir, "runtimes", RuntimeInformation.RuntimeIdentifier, "native", SDL), out sdl)
                && !NativeLibrary.TryLoad(Path.Combine(dir, SDL), out sdl)
                && !NativeLibrary.TryLoad(SDL, out sdl))
            {
                return;
            }
            var initSubSystem = (delegate* unmanaged<uint, int>)NativeLibrary.GetExport(sdl, "SDL_InitSubSystem");
            var attachVirtual = (delegate* unmanaged<int, int, int, int, int>)NativeLibrary.GetExport(sdl, "SDL_JoystickAttachVirtual");
            initSubSystem(SDL_INIT_JOYSTICK);
            // Six axes and fifteen buttons: the layout SDL maps a virtual game controller onto.
            attachVirtual(SDL_JOYSTICK_TYPE_GAMECONTROLLER, 6, 15, 0);
        }
    }
}
