//byte buffer helper for the records DataManager saves
public class BufferTool
{
    //copy len bytes of src (from srcOffset) into dst (at dstOffset)
    public static void CopyMemory(byte[] dst, int dstOffset, byte[] src, int srcOffset, int len)
    {
        // BlockCopy takes the source first. Offsets and len are in bytes, and it throws if either
        // range runs past its array.
        System.Buffer.BlockCopy(src, srcOffset, dst, dstOffset, len);
    }
}
