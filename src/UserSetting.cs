/*
 * Base setting with no title, OFF state and a no-op toggle; subclasses override what applies.
 */
using UnityEngine;

public class UserSetting {
  public GUIElement gui;

  public virtual string titleId {
    get {
      return string.Empty;
    }
  }

  public virtual UserSettingState state {
    get {
      return UserSettingState.OFF;
    }
  }

  public virtual void ToggleSetting() {
  }
}
