/*
 * Holds one schedule line: code, description, quantity, price flags, grid row and item dimensions.
 * Setting the price of a non-extra entry also passes it to the room.
 */
using Microsoft.VisualBasic;

using Microsoft.VisualBasic.CompilerServices;
namespace LORDETRA
{
	public class CScheduleEntry
	{
		string mCode;

		string mDescription;

		public float Quantity;

		public int RowNo;

		public bool IsExtra;

		public bool CustomPrice;
        private float mPrice;
        private string mOriginalCode;

        public short Depth;
		public short Width;
		public short Height;
		
		/// <summary>
		/// For non-extras, the room's ChangeUnitPrice receives the code and price by ref and may
		/// change both. Set IsExtra before Price so extras skip this.
		/// </summary>
		public float Price {
            get { return mPrice; }
			set {
				mPrice = value;
				if (!IsExtra) {
    				string tmpCode = Code;
					modMain.Room.ChangeUnitPrice(ref tmpCode, ref mPrice);
					Code = tmpCode;
				}
			}
		}
        public string Code {
            get { return mCode; }
            set { mCode = value; }
        }

        public string Description {
            get { return mDescription; }
            set { mDescription = value; }
        }
        
        public string OriginalCode {
            get { return mOriginalCode; }
            set { mOriginalCode = value; }
        }


        public bool UseCombo;

		public CScheduleEntry()
		{
			UseCombo = false;
		}

		/// <summary>
		/// Copies the code, description, flags, price and quantity; IsExtra is set before Price so
		/// the setter acts as it did on the source.
		/// </summary>
		public CScheduleEntry Clone()
		{
			var entry = new CScheduleEntry();
			entry.Code = Code;
			entry.CustomPrice = CustomPrice;
			entry.Description = Description;
			entry.IsExtra = IsExtra;
			entry.Price = Price;
			entry.Quantity = Quantity;
			return entry;
		}
	}
}
