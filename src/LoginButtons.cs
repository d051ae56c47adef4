using System;
using UnityEngine;

/// <summary>
/// Each button tries to sign in with its provider; callback runs after every attempt.
/// </summary>
public class LoginButtons : MonoBehaviour {
  public UIButton googleLoginButton;
  public UIButton facebookLoginButton;
  public Action callback;

  void Awake() {
    if (googleLoginButton != null) {
      EventDelegate.Set(googleLoginButton.onClick, () => Login("Google"));
    }
    EventDelegate.Set(facebookLoginButton.onClick, () => Login("Facebook"));
  }

  void Login(string provider) {
    Auth.Login(provider);
    if (callback != null) {
      callback();
    }
  }
}
