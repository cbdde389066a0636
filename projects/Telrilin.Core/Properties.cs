using System.Runtime.CompilerServices;

// The settings' ArrayEncoder is built here, once, for the encoders; the framework's Settings
// and the sync relay's user store call it too.
[assembly: InternalsVisibleTo("Telrilin.DesktopManager.Framework")]
[assembly: InternalsVisibleTo("CalleDor")]
