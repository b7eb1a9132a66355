/*
 * Wraps the platform camera capture dialog, which it reaches only through reflection on an
 * assembly loaded by strong name, so this code has no compile-time dependency on that assembly.
 * The static constructor resolves the dialog type, its two enum types and the property and method
 * handles once. Each instance then creates one real dialog and sets it to still mode at high
 * quality. A caller sets Title and InitialDirectory, calls ShowDialog, reads FileName and finally
 * calls Dispose. If the assembly or a type cannot be loaded, the static constructor fails, and
 * every later use of the class throws TypeInitializationException.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using log4net;

namespace Evvinia.DeviceFactory.Cameras
{
    public class WindowsCameraCaptureDialog : IDisposable
    {
        private const string CameraDllStrongName = "Microsoft.WindowsMobile.Forms, Version=1.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        private static readonly ILog Log = LogManager.GetLogger(typeof(WindowsCameraCaptureDialog));
        private static readonly Type CameraCaptureDialogType;
        private static readonly Type CameraCaptureModeType;
        private static readonly Type CameraCaptureStillQualityType;
        private static readonly PropertyInfo TitleProperty;
        private static readonly PropertyInfo InitialDirectoryProperty;
        private static readonly PropertyInfo ModeProperty;
        private static readonly PropertyInfo StillQualityProperty;
        private static readonly PropertyInfo FileNameProperty;
        private static readonly MethodInfo DisposeMethod;
        private static readonly MethodInfo ShowDialogMethod;
        /// <summary>
        /// The underlying dialog instance, created in the constructor; every property and method
        /// forwards to it through the cached reflection handles.
        /// </summary>
        private readonly object realCameraCaptureDialog;

        static WindowsCameraCaptureDialog()
        {
            var CFCamera = Assembly.Load(CameraDllStrongName);
            CameraCaptureDialogType = CFCamera.GetType("Microsoft.WindowsMobile.Forms.CameraCaptureDialog");
            // GetProperty matches on both the name and the return type, and returns null when
            // either differs, so a mismatch surfaces later as a NullReferenceException at the
            // first set or get.
            TitleProperty = CameraCaptureDialogType.GetProperty("Title", typeof(string));
            InitialDirectoryProperty = CameraCaptureDialogType.GetProperty("InitialDirectory", typeof(string));
            FileNameProperty = CameraCaptureDialogType.GetProperty("FileName", typeof(string));
            CameraCaptureModeType = CFCamera.GetType("Microsoft.WindowsMobile.Forms.CameraCaptureMode");
            ModeProperty = CameraCaptureDialogType.GetProperty("Mode", CameraCaptureModeType);
            CameraCaptureStillQualityType = CFCamera.GetType("Microsoft.WindowsMobile.Forms.CameraCaptureStillQuality");
            StillQualityProperty = CameraCaptureDialogType.GetProperty("StillQuality", CameraCaptureStillQualityType);
            // The empty Type array picks the parameterless overloads of ShowDialog and Dispose.
            ShowDialogMethod = CameraCaptureDialogType.GetMethod("ShowDialog", new Type[] { });
            DisposeMethod = CameraCaptureDialogType.GetMethod("Dispose", new Type[] { });
        }

        public string Title
        {
            set { TitleProperty.SetValue(realCameraCaptureDialog, value, null); }
        }

        public string InitialDirectory
        {
            set { InitialDirectoryProperty.SetValue(realCameraCaptureDialog, value, null); }
        }

        public string FileName
        {
            get { return (string) FileNameProperty.GetValue(realCameraCaptureDialog, null); }
        }

        private string Mode
        {
            set
            {
                // Enum.Parse is called with ignoreCase false, so the string must match an enum
                // member name exactly, including case, or an ArgumentException is thrown.
                object modeValue = Enum.Parse(CameraCaptureModeType, value, false);
                ModeProperty.SetValue(realCameraCaptureDialog, modeValue, null);
            }
        }

        private string StillQuality
        {
            set
            {
                object stillQualityValue = Enum.Parse(CameraCaptureStillQualityType, value, false);
                StillQualityProperty.SetValue(realCameraCaptureDialog, stillQualityValue, null);
            }
        }

        public WindowsCameraCaptureDialog()
        {
            Log.Debug("Creating camera dialog");
            realCameraCaptureDialog = Activator.CreateInstance(CameraCaptureDialogType);
            Log.Debug("Created camera dialog");
            // Mode and StillQuality are private, so every dialog is fixed to still capture at high
            // quality and callers cannot change either.
            Mode = "Still";
            StillQuality = "High";
        }

        public DialogResult ShowDialog()
        {
            Log.Debug("Showing camera dialog");
            // Invoke returns the real dialog's result boxed, and the cast unboxes it into
            // DialogResult.
            DialogResult result = (DialogResult)ShowDialogMethod.Invoke(realCameraCaptureDialog, null);
            Log.DebugFormat("Shown camera dialog: {0}", result);
            return result;
        }

        public void Dispose()
        {
            DisposeMethod.Invoke(realCameraCaptureDialog, null);
            // The first call only reads the current memory figure and discards it;
            // GetTotalMemory(true) forces a collection before returning, so the released dialog's
            // managed objects are reclaimed at this point.
            GC.GetTotalMemory(false);
            GC.GetTotalMemory(true);
        }
    }
}
