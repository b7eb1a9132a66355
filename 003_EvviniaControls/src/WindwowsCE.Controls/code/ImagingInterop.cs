namespace Evvinia.Controls
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Rectangle of the Windows CE imaging API (left, top, right, bottom)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public RECT(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Height
        {
            get { return Bottom - Top; }
        }
    }

    /// <summary>
    /// Who frees the buffer an image is created from
    /// </summary>
    public enum BufferDisposalFlag
    {
        BufferDisposalFlagNone = 0
    }

    /// <summary>
    /// An image of the Windows CE imaging API (COM); the methods before Draw keep the interface's slot order
    /// </summary>
    [ComImport, Guid("327ABDA9-072B-11D3-9D7B-0000F81EF32E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IImage
    {
        [PreserveSig] int GetPhysicalDimension(IntPtr size);
        [PreserveSig] int GetImageInfo(IntPtr info);
        [PreserveSig] int SetImageFlags(uint flags);
        [PreserveSig] int Draw(IntPtr hdc, ref RECT dstRect, IntPtr srcRect);
    }

    /// <summary>
    /// The factory of the Windows CE imaging API (COM); the methods before CreateImageFromBuffer keep the interface's slot order
    /// </summary>
    [ComImport, Guid("327ABDA7-072B-11D3-9D7B-0000F81EF32E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IImagingFactory
    {
        [PreserveSig] int CreateImageFromStream(IntPtr stream, out IImage image);
        [PreserveSig] int CreateImageFromFile(string filename, out IImage image);
        [PreserveSig] int CreateImageFromBuffer(byte[] buffer, uint size, BufferDisposalFlag disposalFlag, out IImage image);
    }
}
