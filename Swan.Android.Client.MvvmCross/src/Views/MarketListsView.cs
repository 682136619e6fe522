/*
 * Portrait activity listing markets with a search box whose drop-down is filled from
 * MarketSearchResultsMessage. Once started it listens on the main thread, and each results message
 * rebinds the auto-complete field to a new adapter over those results. Picking an entry publishes
 * MarketSearchResultSelectedMessage with that item. On stop the item-click handler is detached and
 * the soft keyboard is hidden.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views.InputMethods;
using Android.Widget;
using Cirrious.MvvmCross.Plugins.Messenger;
using Swan.Android.Client.MvvmCross.Views;
using Swan.Public.Api.Trading.Client.v001.UI;
using Swan.Public.Api.Trading.Client.v001.UI.Messaging;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Android.Client.MvvmCross.Views
{
	[Activity(Theme = "@style/SwanDefaultTheme", ScreenOrientation = ScreenOrientation.Portrait)]
	public class MarketListsView : ViewBase
	{
		private AutoCompleteTextView marketsAutoComplete;
		private ArrayAdapter<MarketSearchResultDto> marketsAutoCompleteAdapter;

		public MarketListsView()
			: base(Resource.Layout.MarketListsView, false)
		{ }

		protected override void OnStart()
		{
			MvxSubscriptionTokens.Add(MvxMessenger.SubscribeOnMainThread<MarketSearchResultsMessage>(OnMarketSearchResultsMessageReceived));
			base.OnStart();
		}

		protected override void OnStop()
		{
			base.OnStop();

			// The field is only looked up when the first results message arrives, so it is still
			// null if the view stops before any results came.
			if (marketsAutoComplete != null)
			{
				marketsAutoComplete.ItemClick -= MarketsAutoCompleteOnItemClick;

				var inputMethodManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
				inputMethodManager.HideSoftInputFromWindow(marketsAutoComplete.WindowToken, HideSoftInputFlags.None);
			}
		}

		private void OnMarketSearchResultsMessageReceived(MarketSearchResultsMessage marketSearchResultsMessage)
		{
			marketsAutoComplete = FindViewById<AutoCompleteTextView>(Resource.Id.marketsAutoComplete);
			// The typed query is cleared each time a fresh result list is bound.
			marketsAutoComplete.Text = String.Empty;

			marketsAutoCompleteAdapter = new ArrayAdapter<MarketSearchResultDto>(this,
				Resource.Layout.DropDownItem_SimpleDropDownItem1Line, marketSearchResultsMessage.MarketSearchResults);
			marketsAutoComplete.Adapter = marketsAutoCompleteAdapter;

			// Removing before adding keeps exactly one handler attached, however many results
			// messages arrive.
			marketsAutoComplete.ItemClick -= MarketsAutoCompleteOnItemClick;
			marketsAutoComplete.ItemClick += MarketsAutoCompleteOnItemClick;
		}

		private void MarketsAutoCompleteOnItemClick(object sender, AdapterView.ItemClickEventArgs itemClickEventArgs)
		{
			// Position indexes the current adapter, which is the one built from the latest results
			// message.
			var marketSearchResultsDto = marketsAutoCompleteAdapter.GetItem(itemClickEventArgs.Position);
			var marketSearchResultSelectedMessage = new MarketSearchResultSelectedMessage(this, marketSearchResultsDto);

			MvxMessenger.Publish(marketSearchResultSelectedMessage);
		}
	}
}
