/*
 * Marks a type that saves itself through one parameterless call.
 */
namespace LORDETRA.IO.Writers
{

    public interface ISaveable
    {
        void Save();
    }
}
