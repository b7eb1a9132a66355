using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
using Microsoft.WindowsCE.Forms;

namespace Evvinia.WindowsCE.ScanningCF2
{
    public class ScanHAL
    {
        const string SCAN_HAL_EXCEPTION = "SCN_HAL Exception";

        #region WS2000 Functions

        const uint SUCCESS = (uint)0;

        /////////////////////////////////////////////////////////////////////////
        //	SCN_InitialiseDevice
        //
        //	This function does all the required initialisation for the scanner
        //	including initialising the low power detection.
        /////////////////////////////////////////////////////////////////////////
        [DllImport("SCN_HAL.DLL",             //Use depends.exe to find the dll import name of the function and insert it.
         EntryPoint = "?SCN_HAL_InitialiseDevice@@YAJXZ")]
        static extern uint SCN_HAL_InitialiseDevice();

        /////////////////////////////////////////////////////////////////////////
        //	UnInitialiseDevice
        //
        //	This function does all the required un-initialisation for the Scan Device
        //	including un-initialising the low power detection and removing the target window handles
        //	that are set prior.
        /////////////////////////////////////////////////////////////////////////
        [DllImport("SCN_HAL.DLL",             //Use depends.exe to find the dll import name of the function and insert it.
         EntryPoint = "?SCN_HAL_UnInitialiseDevice@@YAJXZ")]
        static extern uint SCN_HAL_UnInitialiseDevice();

        /////////////////////////////////////////////////////////////////////////
        //	Enable To Decode
        //
        //	This function sets the mask to enable decoding of bar-code symbols
        //	Note that this function does NOT switch on the beam, if the beam is
        //	off prior to this function and low power detection is on, then the
        //	beam will come back on when presented to a code.
        /////////////////////////////////////////////////////////////////////////
        [DllImport("SCN_HAL.DLL",             //Use depends.exe to find the dll import name of the function and insert it.
         EntryPoint = "?SCN_HAL_EnableDevice@@YAJXZ")]
        static extern uint SCN_HAL_EnableDevice();

        /////////////////////////////////////////////////////////////////////////
        //	Disable To Decode
        //
        //	This function clears the mask to enable decoding of bar-code symbols
        //	Note that this function does NOT switch off the beam, if the beam is
        //	on prior to this function and low power detection is on, then the
        //	beam will stay on.
        /////////////////////////////////////////////////////////////////////////
        [DllImport("SCN_HAL.DLL",             //Use depends.exe to find the dll import name of the function and insert it.
         EntryPoint = "?SCN_HAL_DisableDevice@@YAJXZ")]
        static extern uint SCN_HAL_DisableDevice();

        /////////////////////////////////////////////////////////////////////////
        //	SCN_HAL_DisableAllDecoders
        //
        //  Note this call will overwrite all symbology settings to disable all decoders.
        //  Use SCN_HAL_EnableDecoder to enable each valid decoder required for proper scanner operation.
        /////////////////////////////////////////////////////////////////////////
        [DllImport("SCN_HAL.DLL",             //Use depends.exe to find the dll import name of the function and insert it.
         EntryPoint = "?SCN_HAL_DisableAllDecoders@@YAJXZ")]
        static extern uint SCN_HAL_DisableAllDecoders();

        /////////////////////////////////////////////////////////////////////////
        //	SCN_HAL_SetParameter
        //
        //	This function sets a parameter for a symbology in the scanner
        /////////////////////////////////////////////////////////////////////////
        [DllImport("SCN_HAL.DLL",             //Use depends.exe to find the dll import name of the function and insert it.
         EntryPoint = "?SCN_HAL_SetParameter@@YAJPBG00@Z")]
        static extern uint SCN_HAL_SetParameter(
        string pszIdent,		//@parm Symbology name
        string pszSetting,		//@parm Parameter
        string pszValue);		//@parm Parameter value

        /////////////////////////////////////////////////////////////////////////
        //	SCN_HAL_SoftTrigger
        //
        //	This function is used to perform a soft trigger action
        /////////////////////////////////////////////////////////////////////////
        [DllImport("SCN_HAL.DLL",             //Use depends.exe to find the dll import name of the function and insert it.
         EntryPoint = "?SCN_HAL_SoftTrigger@@YAJH@Z")]
        static extern uint SCN_HAL_SoftTrigger(
        int bTrigger);			//@parm If non zero then trigger on else if zero trigger off

        /////////////////////////////////////////////////////////////////////////
        //	SCN_HAL_SetTargetWndMessage
        //
        //	This function is used to set the windows message to be sent on when
        //	bar-code scan is processed
        /////////////////////////////////////////////////////////////////////////
        [DllImport("SCN_HAL.DLL",             //Use depends.exe to find the dll import name of the function and insert it.
         EntryPoint = "?SCN_HAL_SetTargetWndMessage@@YAJK@Z")]
        static extern uint SCN_HAL_SetTargetWndMessage(
        uint dwMessage);		//@parm message to send to target app

        /////////////////////////////////////////////////////////////////////////
        //	SCN_HAL_SetTargetWnd
        //
        //	This function is used to define the windows handle of the application
        //	that will be sent a message when a bar-code scan is available for inspection
        /////////////////////////////////////////////////////////////////////////
        [DllImport("SCN_HAL.DLL",             //Use depends.exe to find the dll import name of the function and insert it.
         EntryPoint = "?SCN_HAL_SetTargetWnd@@YAJPAUHWND__@@@Z")]
        static extern uint SCN_HAL_SetTargetWnd(
        IntPtr hWnd);				//@parm Windows drivers message

        /////////////////////////////////////////////////////////////////////////
        //	SCN_HAL_GetLastError
        //
        //	This function is used to retrieve error codes when an error occurs
        //	with one of the above functions
        /////////////////////////////////////////////////////////////////////////
        [DllImport("SCN_HAL.DLL",             //Use depends.exe to find the dll import name of the function and insert it.
         EntryPoint = "?SCN_HAL_GetLastError@@YAJPAGI0I@Z")]
        static extern uint SCN_HAL_GetLastError(
        StringBuilder pszCode,						//@parm Buffer to retrieve code, set to NULL to find buffer length required
        uint uiCodeLen,							//@parm Buffer length
        StringBuilder pszDescription,				//@parm Buffer to retrieve description, set to NULL to find buffer length required
        uint uiDescLen);							//@parm Buffer length

        /////////////////////////////////////////////////////////////////////////
        //	SCN_HAL_GetLastScanDetails
        //
        //	This function is used to retrieve details from a bar-code scan
        /////////////////////////////////////////////////////////////////////////
        [DllImport("SCN_HAL.DLL",             //Use depends.exe to find the dll import name of the function and insert it.
         EntryPoint = "?SCN_HAL_GetLastScanDetails@@YAJPAGI0IPAI@Z")]
        static extern uint SCN_HAL_GetLastScanDetails(
        StringBuilder pszBarcode,				//@parm bar-code buffer
        uint uiBarcodeMaxChars,					//@parm bar-code buffer length
        StringBuilder pszSymbology,				//@parm symbology buffer
        uint uiSymbologyMaxChars,				//@parm symbology buffer length
        out uint uiNumChars);						//@parm number of characters decoded in barcode

        /////////////////////////////////////////////////////////////////////////
        //	SCN_HAL_DeviceEnabled
        //
        //	This function checks for device on
        /////////////////////////////////////////////////////////////////////////
        [DllImport("SCN_HAL.DLL",             //Use depends.exe to find the dll import name of the function and insert it.
         EntryPoint = "?SCN_HAL_DeviceEnabled@@YAHXZ")]
        static extern int SCN_HAL_DeviceEnabled();
                        

        private static void ThrowExceptionOnHResult(uint hresult)
        {
            if (hresult != (SUCCESS))
            {
                string code, description;
                SCN_GetLastError(out code, out description);
                throw new ScanHALException(code, description);
            }
        }


        // managed wrapper functions for calling the native equivalents, below here
        public static void SCN_InitialiseDevice()
        {
            ThrowExceptionOnHResult(SCN_HAL_InitialiseDevice());
        }

        public static void SCN_UnInitialiseDevice()
        {
            ThrowExceptionOnHResult(SCN_HAL_UnInitialiseDevice());
        }

        public static void SCN_EnableDevice()
        {
            ThrowExceptionOnHResult(SCN_HAL_EnableDevice());
        }

        public static void SCN_DisableDevice()
        {
            ThrowExceptionOnHResult(SCN_HAL_DisableDevice());
        }

        public static void SCN_DisableAllDecoders()
        {
            ThrowExceptionOnHResult(SCN_HAL_DisableAllDecoders());
        }

        public static void SCN_SetParameter(string whatToSet, string theSetting, string theValue)
        {
            ThrowExceptionOnHResult(SCN_HAL_SetParameter(whatToSet, theSetting, theValue));
        }

        public static void SCN_SoftTrigger(int trigger)
        {
            ThrowExceptionOnHResult(SCN_HAL_SoftTrigger( trigger));
        }

        public static void SCN_SetTargetWndMessage(uint message)
        {
            ThrowExceptionOnHResult(SCN_HAL_SetTargetWndMessage(message));
        }
        public static void SCN_SetTargetWnd(IntPtr handleToWindow)
        {
            ThrowExceptionOnHResult( SCN_HAL_SetTargetWnd(handleToWindow));
        }

        public static void SCN_GetLastError(out string code, out string description)
        {
            uint hresult = 0;
            StringBuilder codeBuffer = new StringBuilder(1000);
            StringBuilder descriptionBuffer = new StringBuilder(1000);

            code="";
            description="";                                    
            hresult = SCN_HAL_GetLastError(codeBuffer, Convert.ToUInt32(codeBuffer.Capacity), descriptionBuffer, Convert.ToUInt32(descriptionBuffer.Capacity));
            if (hresult == SUCCESS)
            {
                code=codeBuffer.ToString();
                description=descriptionBuffer.ToString();
            }
            else
            {
                throw new Win32Exception((int)hresult, "A scanner error occurred.");
            }
        }

        public static void SCN_GetLastScanDetails(out string barcode, out string symbology)
        {
            uint hresult = 0;
            StringBuilder barcodeBuffer = new StringBuilder(4000);
            StringBuilder symbologyBuffer = new StringBuilder(4000);

            barcode="";
            symbology="";

            uint numOfChars;
            hresult = SCN_HAL_GetLastScanDetails(barcodeBuffer, Convert.ToUInt32(barcodeBuffer.Capacity) - 10, symbologyBuffer, Convert.ToUInt32(symbologyBuffer.Capacity) - 10, out numOfChars);
            if (hresult == SUCCESS)
            {                
                barcode=barcodeBuffer.ToString();
                symbology=symbologyBuffer.ToString();
            }
            else
            {                
                ThrowExceptionOnHResult(hresult);
            }
        }

        public static bool SCN_DeviceEnabled()
        {
            bool theReturn=false;
                                    
            theReturn=Convert.ToBoolean(SCN_HAL_DeviceEnabled());                       

            return theReturn;
        }


        #endregion
    }
}
