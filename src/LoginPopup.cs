/*
 * Shows a login popup built from a prefab under the popup parent, or skips it when login is not
 * possible and runs the login action at once. ShowPopup decides whether to build the popup, then
 * SetOnLogin wires a callback into loginButtons so the popup closes and reports back.
 */
using System;
using UnityEngine;

public class LoginPopup : IngamePopup
{
    public LoginButtons loginButtons;

    public static void ShowPopup(System.Action loginAction = null, System.Action onCloseAction = null, bool forced = false)
    {
        // Unless forced, no popup is shown when login is not possible, and the caller's login
        // action runs straight away instead.
        if (!forced && !Auth.CanLogin())
        {
            Debug.LogWarning("Cant show login popup - cannot login");
            if (loginAction != null)
            {
                loginAction();
            }

            return;
        }

        var popupTemplate = PrefabLibrary.GetPopup(typeof(LoginPopup), true);

        if (popupTemplate != null)
        {
            // Also skipped when only Google login is available but the prefab has no Google
            // button.
            if (!forced && Auth.CanLogin() && !Auth.CanLoginWithFacebook() && Auth.CanLoginWithGoogle() &&
                ((LoginPopup) popupTemplate).loginButtons.googleLoginButton == null)
            {
                Debug.LogWarning("Cant show login popup - cannot login");
                if (loginAction != null)
                {
                    loginAction();
                }

                return;
            }

            var popup = NGUITools.AddChild(GuiBase.GetPopupParent(), popupTemplate.gameObject)
                .GetComponent<LoginPopup>();
            // A forced popup never gets a login callback, so loginAction is not run from it.
            if (!forced)
            {
                popup.SetOnLogin(loginAction);
            }

            popup.onClose = onCloseAction;
            popup.StartAnimation();
        }
        else
        {
            Debug.LogError("No login popup found - closing!");
            if (onCloseAction != null)
            {
                onCloseAction();
            }
        }
    }

    void SetOnLogin(System.Action loginAction)
    {
        loginButtons.callback = () =>
        {
            // Acts only once Auth.CanLogin() reports false; the popup is closed before loginAction
            // runs.
            if (!Auth.CanLogin())
            {
                Close();
                if (loginAction != null)
                {
                    loginAction();
                }
            }
        };
    }
}
