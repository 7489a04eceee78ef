/*
 * Holds the player's audio and control choices and the days that already have a notification
 * scheduled.
 */
using System;
using System.Collections.Generic;

public class PlayerData {
  public bool soundFxEnabled = true;
  public bool musicEnabled = true;
  public ControlScheme controlScheme = ControlScheme.BUTTONS;
  public string pushToken;
  private HashSet<long> _notificationDays = new HashSet<long>();

  public ControlScheme NextControlScheme() {
    // Returns the following scheme without storing it: BUTTONS (0) gives SWIPE (1), and KEYBOARD
    // (3) gives (3+1)%4 = 0, BUTTONS.
    return (ControlScheme)(((int)controlScheme + 1) % Enum.GetValues(typeof(ControlScheme)).Length);
  }

  public bool HasScheduledNotification(long day) {
    return _notificationDays.Contains(day);
  }

  public void SetHasScheduledNotification(long day) {
    _notificationDays.Add(day);
  }
}
