// Engine stand-in: lets the player (the stand-in of Unity's player) read the engine's state for its `screen` command.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("player")]
