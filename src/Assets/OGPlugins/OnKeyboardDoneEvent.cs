/// <summary>
/// Callback that receives the keyboard's text when OpenKeyboard is done.
/// </summary>
public delegate void OnKeyboardDoneEvent(string text);
