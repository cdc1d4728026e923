/*
 * decrypt maps one byte array to another; no key or stream is passed.
 */
namespace Shared.MivaLin.Interfaces
{
    public interface IFileDecryptor
    {
        byte[] decrypt(byte[] data);
    }
}
