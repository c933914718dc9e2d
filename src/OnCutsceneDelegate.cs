/// <summary>
/// Callback type taking no arguments and returning nothing; any matching method fits.
/// </summary>
public delegate void OnCutsceneDelegate();
