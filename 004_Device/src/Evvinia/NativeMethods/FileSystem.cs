namespace Evvinia.NativeMethods.FileSystem
{
}
