/*
 * Turns a Spinner into a multi-select control. A tap opens a checkbox dialog over the items
 * instead of the normal drop-down, and the spinner shows one line of the chosen items joined by
 * commas. The selected array runs parallel to items and is edited in place by OnClick as boxes are
 * ticked. OK cancels the dialog, so both OK and Back end in OnCancel, which refreshes the shown
 * text and reports the selection to the listener. SetItems must be called before the spinner is
 * tapped.
 */
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace GarnoLio.Pages.Views
{
	class MultiSelectSpinner : Spinner, IDialogInterfaceOnMultiChoiceClickListener, IDialogInterfaceOnCancelListener
    {
        List<string> items;
        bool[] selected;
        IMultiSpinnerListener listener;

        public string SelectedItemsText
        {
            get
            {
                // Example: items A, B, C with flags true, false, true give "A, C".
                return string.Join(", ", items.Where(i => selected[items.IndexOf(i)]));
            }
        }

        public List<string> SelectedItems
		{
			get
            {
                return items.Where(i => selected[items.IndexOf(i)]).ToList();
            }
		}

        public MultiSelectSpinner(Context context) : base(context)
		{
		}

		public MultiSelectSpinner(Context arg0, IAttributeSet arg1) : base(arg0, arg1)
		{
		}

		public MultiSelectSpinner(Context arg0, IAttributeSet arg1, int arg2) : base(arg0, arg1, arg2)
		{
		}

		public void OnClick(IDialogInterface dialog, int which, bool isChecked)
        {
            selected[which] = isChecked;
        }

        public void OnCancel(IDialogInterface dialog)
        {
			// Set SpinnerItem adapter
			Adapter = new ArrayAdapter<string>(Context, Resource.Layout.LayoutSpinnerItem, new string[] { SelectedItemsText });

			// Call listener
			listener.OnItemsSelected(SelectedItems);
		}

        public override bool PerformClick()
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(Context);
            
			// The selected array both seeds the initial ticks and receives changes, because this
			// object is passed as the click listener and OnClick writes into it.
			builder.SetMultiChoiceItems(items.ToArray(), selected, this);
            
			builder.SetPositiveButton(global::Android.Resource.String.Ok, (sender, args) =>
            {
                ((AlertDialog)sender).Cancel();
            });

			builder.SetOnCancelListener(this);

			builder.SetTitle(this.Prompt);
			
			builder.Show();

			// Returning true reports the click as handled, so the default drop-down is not opened.
			return true;
        }

        public void SetItems(List<string> items, List<string> selectedItems, IMultiSpinnerListener listener)
        {
            this.items = items;
            this.listener = listener;
            selected = new bool[items.Count];
            // Example: items A, B, C with selected C and X give flags false, false, true; X is not
            // in items and is skipped.
            for (int i = 0; i < selectedItems.Count; i++)
			{
                int index = items.IndexOf(selectedItems[i]);
                if (index >= 0)
                {
                    selected[index] = true;
                }
			}

			// Set SpinnerItem adapter
			Adapter = new ArrayAdapter<string>(Context, Resource.Layout.LayoutSpinnerItem, new string[] { SelectedItemsText });
		}
    }
}
