/*
 * Shows a dialog for viewing and editing a recipe's scale, and reports each change to the hosting
 * activity. The factory packs the serving size, the scale and a button flag into the fragment
 * arguments. OnCreate reads them back and builds a ServingSizeScaler, and OnCreateDialog builds
 * the layout and buttons from that state. Every edit to the text box, whether typed, set by the
 * step buttons or set by reset, reaches the listener through the text-changed handler. That
 * handler is attached only between OnStart and OnStop. The listener is the attached context, when
 * it implements IRecipeScaleDialogListener.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Support.V4.App;
using Android.Content;
using Android.Views;
using Android.Text;
using GarnoLio.Core.DataModel;
using GarnoLio.Common;

namespace GarnoLio.Pages.Views
{
	public class RecipeScaleDialog : Android.Support.V4.App.DialogFragment
	{
		#region Constants

		/// <summary>
		/// Tag under which Show adds the dialog to the support fragment manager.
		/// </summary>
		public const String DialogTag = "RecipeScaleDialog";

		#endregion

		#region Member variables

		/// <summary>
		/// Set in OnAttach from the host context, and stays null when the host does not implement
		/// the interface.
		/// </summary>
		private IRecipeScaleDialogListener listener;

		/// <summary>
		/// Built in OnCreate from the serving size, and converts between scale values and the text
		/// shown in the box.
		/// </summary>
		private ServingSizeScaler servingSizeScaler;
		private String servingSize;
		private String scale;
		private bool showSetPermanentlyButton;

		// UI Controls
		private EditText txtScale;

		#endregion

		#region Methods

		public static void Show(FragmentActivity activity, string servingSize, string scale, 
			bool showSetPermanentlyButton)
		{
			NewInstance(servingSize, scale, showSetPermanentlyButton)
				.Show(activity.SupportFragmentManager, DialogTag);
		}

		public static RecipeScaleDialog NewInstance(string servingSize, string scale, bool showSetPermanentlyButton)
		{
			var result = new RecipeScaleDialog
			{
				Cancelable = true
			};

			// Values travel in the arguments bundle rather than in fields, so a fragment recreated
			// by the system, for example after rotation, reads them again in OnCreate.
			var args = new Bundle();
			args.PutString("ServingSize", servingSize);
			args.PutString("Scale", scale);
			args.PutBoolean("ShowSetPermanentlyButton", showSetPermanentlyButton);

			result.Arguments = args;

			return result;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			servingSize = Arguments.GetString("ServingSize");
			scale = Arguments.GetString("Scale");
			showSetPermanentlyButton = Arguments.GetBoolean("ShowSetPermanentlyButton");

			servingSizeScaler = new ServingSizeScaler(servingSize);
		}

		public override Dialog OnCreateDialog(Bundle bundle)
		{
			base.OnCreateDialog(bundle);

			AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(Activity);

			// Get the layout inflater
			var inflater = Activity.LayoutInflater;

			// Inflate and set the layout for the dialog
			// Pass null as the parent view because its going in the dialog layout
			var layoutView = inflater.Inflate(Resource.Layout.RecipeScaleDialog, null);

			builder.SetView(layoutView);

			txtScale = layoutView.FindViewById<EditText>(Resource.Id.txtScale);
			
			
			// On a fresh creation the box is filled from the passed scale; when the dialog is
			// recreated from saved state, this step is skipped and the restored text is not
			// overwritten.
			if (bundle == null)
			{
				txtScale.Text = servingSizeScaler.GetScaleDisplayValue(scale);
			}

			// Done, or an Enter key-down with no action id, counts as confirmation and dismisses
			// the dialog.
			txtScale.EditorAction += editText_EditorAction;
			txtScale.SetOnKeyListener(new IgnoreEnterKeyListener());

			builder.SetTitle(servingSizeScaler.ScaleHeader);

			// The set-permanently option takes the negative button slot and appears only when the
			// caller asked for it.
			if (showSetPermanentlyButton == true)
			{
				// Add action buttons
				builder.SetNegativeButton(Localization.Core.AppResources.Recipe_Set_permanently, SetPermanentlyButtonPressed);
			}

			builder.SetNeutralButton(Localization.Core.AppResources.Recipe_Reset_SCALE, ResetButtonPressed);
			builder.SetPositiveButton(Localization.Core.AppResources.App_OK, OKButtonPressed);

			Button btnScaleDown = layoutView.FindViewById<Button>(Resource.Id.btnScaleDown);
			btnScaleDown.Click += BtnScaleDown_Click;

			Button btnScaleUp = layoutView.FindViewById<Button>(Resource.Id.btnScaleUp);
			btnScaleUp.Click += BtnScaleUp_Click;

			return (builder.Create());
		}

		public override void OnResume()
		{
			base.OnResume();

			// Caps the dialog at 400 dp but never wider than the screen; for example, if 400 dp
			// converts to 800 px on a 720 px wide screen, the width is min(800, 720) = 720 px.
			int width = Math.Min(UI.DPtoPx(400), UI.ScreenWidthPixels);

			WindowManagerLayoutParams layoutParams = Dialog.Window.Attributes;
			layoutParams.Width = width;
			Dialog.Window.Attributes = layoutParams;
		}

		public override void OnStart()
		{
			base.OnStart();
			// Subscribing here rather than in OnCreateDialog keeps the initial text set there from
			// notifying the listener; unsubscribing in OnStop stops the handler being added twice
			// when the dialog restarts.
			txtScale.AfterTextChanged += TxtScale_AfterTextChanged;
		}

		public override void OnStop()
		{
			base.OnStop();
			txtScale.AfterTextChanged -= TxtScale_AfterTextChanged;
		}

		/// <summary>
		/// Steps the current text down; SetScale then fires AfterTextChanged, which passes the new
		/// value on to the listener while the dialog is started.
		/// </summary>
		private void BtnScaleDown_Click(object sender, EventArgs e)
		{
			string scale = RecipeScaler.DecreaseScale(txtScale.Text);
			SetScale(scale);
		}

		private void BtnScaleUp_Click(object sender, EventArgs e)
		{
			string scale = RecipeScaler.IncreaseScale(txtScale.Text);
			SetScale(scale);
		}

		/// <summary>
		/// Converts the displayed text back to a scale value before reporting it.
		/// </summary>
		private void TxtScale_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
		{
			listener.OnScaleChanged(servingSizeScaler.ConvertScaleDisplayValueToScale(txtScale.Text));
		}

		private void editText_EditorAction(object sender, TextView.EditorActionEventArgs e)
		{
			// Defaults to unhandled, so other editor actions keep their normal behaviour.
			e.Handled = false;

			if ((e.ActionId == Android.Views.InputMethods.ImeAction.Done) ||
				(e.ActionId == Android.Views.InputMethods.ImeAction.ImeNull && e.Event.Action == KeyEventActions.Down))
			{
				OKButtonPressed(null, null);
				e.Handled = true;
				this.Dismiss();
			}
		}

		private void OKButtonPressed(object s, DialogClickEventArgs e)
		{

		}

		private void ResetButtonPressed(object s, DialogClickEventArgs e)
		{
			// Reset also goes through SetScale, so the listener hears the default scale through
			// the text-changed handler.
			SetScale(servingSizeScaler.DefaultScale);
		}

		private void SetPermanentlyButtonPressed(object sender, DialogClickEventArgs e)
		{
			listener.OnScaleSetPermanently();
		}

		private void SetScale(string scale)
		{
			txtScale.Text = scale;
		}

		public override void OnAttach(Context context)
		{
			base.OnAttach(context);

			// The cast yields null for hosts that do not implement the listener interface.
			this.listener = context as IRecipeScaleDialogListener;
		}

		#endregion
	}
}
