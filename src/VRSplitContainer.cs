/*
 * A SplitContainer subclass that adds no members or behavior of its own.
 */
using System.Windows.Forms;

namespace LORDETRA
{
    internal class VRSplitContainer : SplitContainer
    {
        public VRSplitContainer()
        {
        }
    }
}
