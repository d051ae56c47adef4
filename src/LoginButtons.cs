using System;
using UnityEngine;

public class LoginButtons : MonoBehaviour {
  public UIButton googleLoginButton;
  public Action callback;
}
