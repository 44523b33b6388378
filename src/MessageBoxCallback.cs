/// <summary>
/// The answer of a message box: bFlag is true for the right (or OK) button, false for the left.
/// </summary>
public delegate void MessageBoxCallback(bool bFlag, object args);
