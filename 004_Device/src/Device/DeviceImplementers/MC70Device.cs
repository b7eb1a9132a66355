using System;
using Evvinia.DeviceFactory.Interfaces;
using Evvinia.DeviceFactory.Cameras;
using Evvinia.Device.Device;
using Evvinia.NativeMethods;
using log4net;

namespace Evvinia.Device.DeviceImplementers
{
    class MC70Device : MotorolaDevice
    {
        static readonly ILog log = LogManager.GetLogger(typeof(MC70Device));

        IntPtr imagingLibrary;
        IntPtr copilotLibrary;
        
        public MC70Device() 
        {
            // Motorola document:
            // To avoid the problem that MS can not find imgapi32.dll when launching ActiveSync from an appLication,
            // application programmers should add the following lines to their code after they launch WinPoint:
            // FreeLibrary(LoadLibrary(TEXT("imgapi32.dll")));
            imagingLibrary = Process.LoadLibrary( "ImgAPI32.dll" );
            copilotLibrary = Process.LoadLibrary("alksdk.dll");
            if (copilotLibrary != IntPtr.Zero)
            {
                log.Info("CoPilotDll Preloaded successfully");
            }
            else
            { 
                log.Warn("CoPilotDll Preload failed");
            }
        }

        ~MC70Device()
        {
            // Unload the DLLs
            Process.FreeLibrary(imagingLibrary);
            Process.FreeLibrary(copilotLibrary);
        }

        public override IKeyboard Keyboard
        {
            get
            {
                return new MotorolaKeyboardType1();
            }
        }

    }
}
