/*
 * Spinner adapter whose drop-down hides the first entry, so position 0 can act as an empty
 * placeholder in the closed spinner without being offered as a choice.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace GarnoLio.Pages.Adapters
{
	public class HideEmptySelectedSpinnerAdapter : ArrayAdapter<string>
	{
		public HideEmptySelectedSpinnerAdapter(Context context, int textViewResourceId, System.Collections.Generic.IList<string> objects) : base(context, textViewResourceId, objects)
		{

		}

		public override View GetDropDownView(int position, View convertView, ViewGroup parent)
		{
			View v = null;

			if (position == 0)
			{
				var tv = new TextView(this.Context);
				tv.Visibility = ViewStates.Gone;
				v = tv;
			}
			else
			{
				// Passing null instead of convertView stops the hidden placeholder view from being
				// reused for a real entry.
				v = base.GetDropDownView(position, null, parent);
			}

			return v;
		}
	}
}
