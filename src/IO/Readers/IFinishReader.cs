/*
 * Declares one method that reads room finishes into a given CStyleManager.
 */
namespace LORDETRA.IO.Readers
{

    public interface IFinishReader
    {
        void ReadRoomFinishes(CStyleManager cStyleManager);
    }
}
