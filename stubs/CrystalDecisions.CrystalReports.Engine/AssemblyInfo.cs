// Part of the Crystal Reports stand-in: the viewer stand-in lays out pages through the engine's.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("CrystalDecisions.Windows.Forms")]
