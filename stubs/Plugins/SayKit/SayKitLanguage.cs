// Stand-in for SayKit's language enum (global SayKitLanguage): the language SayKit's localization is forced to; NONE
// leaves it to the device. The game only ever uses NONE.
public enum SayKitLanguage
{
	NONE
}
