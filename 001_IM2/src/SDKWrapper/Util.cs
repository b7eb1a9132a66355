using System.Text;
namespace SDK
{
  internal class Util
  {
    public const int TIMEOUT_START_COPILOT = 15;
    public const int TIMEOUT_CLOSE_COPILOT = 10;

    ////////////////////////////////////////////////////////////////////////////////
    // Summary:
    //  A quick helper method to convert a string to a UTF-8 byte array.
    // Parameters: 
    //  A string is take as the input param.
    // Returns:
    //  A byte array is returned.
    //
    public static byte[] ConvertString(string toConvert)
    {
        byte[] result = null;

        //Use UTF8 conversion
        // get length of bytearray so the array can be created
        int lengthByte = Encoding.UTF8.GetByteCount(toConvert.ToCharArray(), 0, toConvert.Length);
        {
          //Here is the key bit - The GetByteCount method doesn't include space for \00 at the end of the array
          //Therefore add 1 to the result to ensure area for \00 is included
          result = new byte[lengthByte + 1];
          int bytes = Encoding.UTF8.GetBytes(toConvert, 0, toConvert.Length, result, 0);
          result[bytes] = 0; //adding null terminator to array (aka \00)
        }

        return result;
    }
  }
}
