/// <summary>
/// A subscriber of a MessageService message; a_data is the payload the sender passed.
/// </summary>
public delegate void MessageHandler(params object[] a_data);
