/*
 * Lists what every printer offers: initialising, its name, battery percentage and application
 * version, whether it is connected, turning a bitmap into label text with its size, a test label
 * and printing.
 */
using System;
using System.Drawing;

namespace Evvinia.Bluetooth.Printing
{
    public interface IPrinter : IDisposable
    {
        bool Init();

        string FriendlyName { get; }

        int BatteryPercentage { get; }

        string ApplicationVersion { get; }

        bool IsConnected { get; }

        string FormatImage(Bitmap sourceImage, out int width, out int height);

        void PrintTestLabel();

        void Print(string label);
    }
}
