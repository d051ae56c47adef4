/*
 * Hooks for the platform layer, each possibly null; Integration.Init calls payment-init and then
 * progress-ready, skipping any unset one.
 */
using System;

public static class IntegrationCallbacks
{
	public delegate void ShowPopupAction(PopupKind kind, Action onClose);

	public static ShowPopupAction ShowPopup;
	public static Action OnProgressReady;
	public static Action OnLoadFromBackup;
	public static Action OnFriendsReceived;
	public static Action OnPaymentSystemInit;
	public static Action<string> OnLoginFailed;
	public static Action<string> OnConnectionFailed;
}
