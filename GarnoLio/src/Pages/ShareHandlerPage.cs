/*
 * Receives shares and garnolio-scheme view links, sorts them into one of four kinds (a recipe
 * link, recipe text, a shared text file or shared images), opens the matching recipe page and then
 * finishes without showing anything. Because the activity is SingleTop, a share arriving while it
 * is on top comes through OnNewIntent instead of OnCreate, and both paths run HandleIntent.
 * HandleIntent first fills the fields below from the intent, then routes in a fixed priority: link
 * first, then text or text file, then photos.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using AndroidX.AppCompat.App;
using GarnoLio.Common;
using GarnoLio.Core.Common;
using GarnoLio.Pages.Views;

namespace GarnoLio.Pages
{
	[Activity (LaunchMode = Android.Content.PM.LaunchMode.SingleTop, Exported = true)]
	[IntentFilter(new [] { Intent.ActionView }, Categories = new [] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = "garnolio")]
	[IntentFilter(new [] { Intent.ActionSend }, Categories = new [] { Intent.CategoryDefault }, DataMimeType = "text/plain" )]
	[IntentFilter(new [] { Intent.ActionSend }, Categories = new [] { Intent.CategoryDefault }, DataMimeType = "image/*" )]
	[IntentFilter(new [] { Intent.ActionSendMultiple }, Categories = new [] { Intent.CategoryDefault }, DataMimeType = "image/*" )]
	public class ShareHandlerPage : BasePage
	{
		// Set from a link found in shared text or from an add-recipe protocol link; when set it
		// wins over every other field during routing.
		private Uri uri = null;
		private string text = null;
		// Stream Uri of a shared text file, used only when ExtraText was absent.
		private Android.Net.Uri textUri = null;
		// Image Uris from a single or multiple image share, kept in the order the sender gave
		// them.
		private List<Android.Net.Uri> sharePhotoUris = null;
		// Carries the shared Uris on the outgoing intent, so that the GrantReadUriPermission flag
		// added there also covers them.
		private ClipData clipData = null;


		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			// Handles the intent that launched the activity.
			this.HandleIntent(this.Intent);
		}

		protected override void OnNewIntent(Intent intent)
		{
			base.OnNewIntent(intent);
			// Handles a later intent delivered to the existing instance.
			this.HandleIntent(intent);
		}

		private void HandleIntent(Intent intent)
		{
			// Reset intent fields
			this.uri = null;
			this.text = null;

			// ExtraText is tried first; ExtraStream is read as a file only when there is no text
			// extra.
			if (intent.Action == Intent.ActionSend && intent.Type == "text/plain")
			{
				// If the share is coming from within the app, ignore it
				if (intent.GetBooleanExtra("com.syrotor.garnolio.FROM_GARNOLIO", false))
					return;

				var sharedText = intent.GetStringExtra(Intent.ExtraText);

				if (sharedText != null)
				{
					// A null result means no link was found in the text, so the whole text is kept
					// as recipe text.
					this.uri = Utils.GetUriFromSharedText(sharedText);

					// If it does not contain a garnolio link, treat it as recipe text
					if (this.uri == null)
						this.text = sharedText;
				}
				else if (intent.GetParcelableExtra(Intent.ExtraStream) is Android.Net.Uri u)
				{
					// This is a shared file
					this.textUri = u;
					this.clipData = ClipData.NewUri(ContentResolver, "shared-text", this.textUri);
				}
			}
			else if ((intent.Action == Intent.ActionSend || intent.Action == Intent.ActionSendMultiple) && intent.Type.StartsWith("image/"))
			{
				// A single image share becomes a one-item list, so the rest of the method handles
				// both actions the same way.
				if (intent.Action == Intent.ActionSend)
				{
					if (intent.GetParcelableExtra(Intent.ExtraStream) is Android.Net.Uri u)
						this.sharePhotoUris = new List<Android.Net.Uri> { u };
                }
				else if (intent.Action == Intent.ActionSendMultiple)
				{
					// Non-Uri entries are dropped; an empty list still sets sharePhotoUris, so the
					// reads below check that it holds at least one Uri.
					var list = intent.GetParcelableArrayListExtra(Intent.ExtraStream);
					if (list != null)
					{
						this.sharePhotoUris = new List<Android.Net.Uri>();

						foreach (var item in list)
						{
							if (item is Android.Net.Uri sharePhotoUri)
								this.sharePhotoUris.Add(sharePhotoUri);
						}
					}
				}

				if (this.sharePhotoUris != null && this.sharePhotoUris.Count > 0)
				{
					// The first Uri creates the clip and the rest are appended. For example, three
					// Uris give NewUri with [0], then AddItem with [1] and [2].
					this.clipData = ClipData.NewUri(ContentResolver, "shared-images", this.sharePhotoUris[0]);
					for (int i = 1; i < this.sharePhotoUris.Count; i++)
						this.clipData.AddItem(new ClipData.Item(this.sharePhotoUris[i]));
				}
            }
			else if (intent.Action == Intent.ActionView && ProtocolHandler.TryParse(new Uri(intent.Data.ToString()), out var protocolHandler))
			{
				// Only an add-recipe link yields a Uri; any other handler leaves every field null,
				// so nothing is opened before Finish.
				if (protocolHandler is AddRecipeProtocolHandler h)
					this.uri = h.Uri;
			}

			// Routing priority: link, then text or text file, then photos. At most one page is
			// opened per intent.
			if (this.uri != null)
            {
				// The link is passed on as its absolute string.
				NavigationHelper.Navigate(this, typeof(RecipeAddPage), this.uri.AbsoluteUri);
			}
			else if (!string.IsNullOrEmpty(this.text) || this.textUri != null)
            {
				if (!string.IsNullOrEmpty(this.text))
				{
					// Plain text goes through the simple navigation call, while a file Uri needs a
					// hand-built intent so it can carry the clip and the read grant.
					NavigationHelper.Navigate(this, typeof(RecipeEditAddFromTextPage), this.text);
				}
				else
				{
					var intentOut = new Intent(this, typeof(RecipeEditAddFromTextPage));
					intentOut.PutExtra("TextUri", this.textUri);
					intentOut.ClipData = this.clipData;
					intentOut.AddFlags(ActivityFlags.GrantReadUriPermission);
					NavigationHelper.Navigate(this, intentOut);
				}
            }
			else if (this.sharePhotoUris != null && this.sharePhotoUris.Count > 0)
            {
				var intentOut = new Intent(this, typeof(RecipeEditShareScanPage));
				// The list is passed as an array under "SharePhotoUris", alongside the same Uris
				// in ClipData.
				intentOut.PutParcelableArrayListExtra("SharePhotoUris", this.sharePhotoUris.ToArray());
				intentOut.ClipData = this.clipData;
				intentOut.AddFlags(ActivityFlags.GrantReadUriPermission);
				NavigationHelper.Navigate(this, intentOut);
            }

			// We're done, don't show anything
			this.Finish();
		}
	}
}
