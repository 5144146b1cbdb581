/*
 * Declares a delegate type that returns a Stream for a file name.
 */
namespace LORDETRA.ObjReader
{
    using System.IO;

    public delegate Stream ResourceAssetDelegate(string filename);
}
