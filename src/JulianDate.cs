using System;

public static class JulianDate {
  // the Julian date of 1899-12-30 00:00, where OLE automation dates start
  private const double OLE_EPOCH = 2415018.5;

  public static double encode(DateTime date) {
    return date.ToOADate() + OLE_EPOCH;
  }

  public static double daysOnly(double julian) {
    return Math.Floor(julian);
  }
}
