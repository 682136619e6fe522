/*
 * Base activity for order booking screens that shows an expiry date picker when
 * OrderExpiryPickerShowMessage is published. The message handler calls ShowDialog, and Android
 * then calls OnCreateDialog, which builds an ExpiryPickerDialogue seeded from the view model's
 * expiry or the current time. The dialog's OnClick records which of its three buttons was pressed
 * just around the base click handling. OnExpiryDateSet reads that record to store the chosen date
 * on the view model, clear its expiry, or leave it unchanged.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Swan.Android.Client.MvvmCross.Views;
using Swan.Public.Api.Trading.Client.v001.UI;
using Swan.Public.Api.Trading.Client.v001.UI.Messaging;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking;
using System;

namespace Swan.Android.Client.MvvmCross.Views
{
	[Activity(Theme = "@style/SwanDefaultTheme", ScreenOrientation = ScreenOrientation.Portrait)]
	public abstract class OrderBookingRequestViewBase : TradingViewBase
	{
		/// <summary>
		/// Dialog id passed to ShowDialog and matched in OnCreateDialog; any other id falls through
		/// to the base implementation.
		/// </summary>
		private const int ExpiryDatePickerId = 1;
		private ExpiryPickerDialogue expiryPickerDialogue;

		protected OrderBookingRequestViewBase(int viewId) : base(viewId)
		{
			SubscribeToOrderExpiryPickerShowMessage();
		}

		private void SubscribeToOrderExpiryPickerShowMessage()
		{
			var subscriptionToken = MvxMessenger.SubscribeOnMainThread<OrderExpiryPickerShowMessage>(ShowExpiryPicker);
			MvxSubscriptionTokens.Add(subscriptionToken);
		}

		private void ShowExpiryPicker(OrderExpiryPickerShowMessage message)
		{
			ShowDialog(ExpiryDatePickerId);
		}

		/// <summary>
		/// Android's managed dialogs call this only the first time an id is shown and reuse that
		/// dialog afterwards, so the picker's start date is the view model's value at first show.
		/// </summary>
		protected override Dialog OnCreateDialog(int id)
		{
			switch (id)
			{
				case ExpiryDatePickerId:
					expiryPickerDialogue = CreateExpiryDatePickerDialog();
					return expiryPickerDialogue;
			}

			return base.OnCreateDialog(id);
		}

		private void OnExpiryDateSet(object sender, DatePickerDialog.DateSetEventArgs dateSetEventArgs)
		{
			// Null means Cancel was pressed, or the callback came outside a button click, so the
			// view model is left unchanged.
			if (expiryPickerDialogue.ExpiryStateChangingTo == null)
			{
				return;
			}

			switch (expiryPickerDialogue.ExpiryStateChangingTo)
			{
				// Clear removes the expiry even though the picker still holds a date.
				case ExpiryState.None:
					((IOrderBookingRequestViewModel)ViewModel).ExpiryDateTime = null;
					break;

				case ExpiryState.Set:
					((IOrderBookingRequestViewModel)ViewModel).ExpiryDateTime = dateSetEventArgs.Date;
					break;
			}
		}

		private ExpiryPickerDialogue CreateExpiryDatePickerDialog()
		{
			// With no expiry set, the picker opens on the current date.
			var expiryDate = ((IOrderBookingRequestViewModel)ViewModel).ExpiryDateTime ?? DateTime.Now;
			var expiryPickerDialogue = new ExpiryPickerDialogue(this, OnExpiryDateSet, expiryDate);

			return expiryPickerDialogue;
		}

		protected class ExpiryPickerDialogue : DatePickerDialog
		{
			/// <summary>
			/// These ids equal Android's DialogInterface positive, negative and neutral button
			/// constants, which SetButton, SetButton2 and SetButton3 assign.
			/// </summary>
			private const int DoneButtonId = -1;
			private const int CancelButtonId = -2;
			private const int ClearButtonId = -3;

			/// <summary>
			/// Holds a value only while OnClick runs; at every other time it is null.
			/// </summary>
			public ExpiryState? ExpiryStateChangingTo { get; private set; }

			/// <summary>
			/// DateTime months run 1 to 12 but the Android picker counts 0 to 11, so March (3) is
			/// passed as 2.
			/// </summary>
			public ExpiryPickerDialogue(Context context, EventHandler<DateSetEventArgs> callBack, DateTime date)
				: this(context, callBack, date.Year, date.Month - 1, date.Day)
			{
			}

			public ExpiryPickerDialogue(Context context, EventHandler<DateSetEventArgs> callBack,
				int year, int monthOfYear, int dayOfMonth)
				: base(context, callBack, year, monthOfYear, dayOfMonth)
			{
				SetupButtons();
			}

			public ExpiryPickerDialogue(Context context, int theme, EventHandler<DateSetEventArgs> callBack,
				int year, int monthOfYear, int dayOfMonth)
				: base(context, theme, callBack, year, monthOfYear, dayOfMonth)
			{
				SetupButtons();
			}

			public ExpiryPickerDialogue(Context context, IOnDateSetListener callBack, int year, int monthOfYear, int dayOfMonth)
				: base(context, callBack, year, monthOfYear, dayOfMonth)
			{
				SetupButtons();
			}

			public ExpiryPickerDialogue(Context context, int theme, IOnDateSetListener callBack,
				int year, int monthOfYear, int dayOfMonth)
				: base(context, theme, callBack, year, monthOfYear, dayOfMonth)
			{
				SetupButtons();
			}

			/// <summary>
			/// Runtime constructor used when an existing Java-side dialog object is wrapped; it
			/// still sets the three buttons.
			/// </summary>
			protected ExpiryPickerDialogue(IntPtr javaReference, JniHandleOwnership transfer)
				: base(javaReference, transfer)
			{
				SetupButtons();
			}

			public override void OnClick(IDialogInterface @dialog, int which)
			{
				switch (which)
				{
					case DoneButtonId:
						ExpiryStateChangingTo = ExpiryState.Set;
						break;

					case CancelButtonId:
						ExpiryStateChangingTo = null;
						break;

					case ClearButtonId:
						ExpiryStateChangingTo = ExpiryState.None;
						break;
				}

				// Any date-set callback raised inside base.OnClick sees the state just recorded.
				base.OnClick(dialog, which);

				// Resetting here means a date-set callback raised outside a button click finds
				// null and is ignored.
				ExpiryStateChangingTo = null;
			}

			void SetupButtons()
			{
				// Button captions come from the shared text source resolved through the MvvmCross
				// container, so they follow its localised texts.
				var textService = Mvx.Resolve<ITextService>();

				var localisedDone = textService.SharedTextSource.GetText("Done");
				// Each button's listener is this dialog itself, which is what routes every press
				// through the overridden OnClick.
				SetButton(localisedDone, this);


				var localisedCancel = textService.SharedTextSource.GetText("Cancel");
				SetButton2(localisedCancel, this);


				var localisedClear = textService.SharedTextSource.GetText("Clear");
				SetButton3(localisedClear, this);
			}
		}

		/// <summary>
		/// Used as a nullable value, so null adds a third case meaning no change to the expiry.
		/// </summary>
		protected enum ExpiryState
		{
			None = 1,
			Set = 2
		}
	}
}
