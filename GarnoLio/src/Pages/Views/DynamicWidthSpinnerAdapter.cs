/*
 * Makes a spinner's closed view always render its currently selected entry, whatever position it
 * is asked for, so that view's content and width follow the selection.
 */
using System.Collections.Generic;

using Android.Content;
using Android.Views;
using Android.Widget;

namespace GarnoLio.Pages.Views
{
    public class DynamicWidthSpinnerAdapter : ArrayAdapter<string>
    {
        private Spinner spinner;

        public DynamicWidthSpinnerAdapter(Context context, int textViewResourceId, IList<string> objects, Spinner spinner) :
            base(context, textViewResourceId, objects)
        {
            this.spinner = spinner;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return base.GetView(spinner.SelectedItemPosition, convertView, parent);
        }
    }
}
