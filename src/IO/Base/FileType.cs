/*
 * Names five kinds of file, from unit lists through design and defaults.
 */
namespace LORDETRA.IO.Base
{
    public enum FileType
    {
        Units,
        Lights,
        Extras,
        Design,
        Defaults
    }
}
