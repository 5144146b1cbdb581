/*
 * Internal contract taking a finish array, three short indexes, and integer flags.
 */
namespace LORDETRA.IO.Writers
{

    internal interface IFinishWriter
    {
        void SetFinishes(TFinish[] mFinishes, short DoorStyleIndex, short DoorHandleIndex, short DrawerHandleIndex, int Flags);
    }
}
