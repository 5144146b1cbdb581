/*
 * Declares a class with no members beyond an empty public constructor.
 */
namespace LORDETRA
{
    public class CDetailRow
    {
        public CDetailRow()
        {
        }
    }
}
