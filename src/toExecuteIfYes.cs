/// <summary>
/// The action a question notification runs when its yes button is pressed.
/// </summary>
public delegate void toExecuteIfYes();
