// Stand-in for the localization plug-in's LanguageCode: the game's languages.
public enum LanguageCode { EN, PL, ES, IT, FR, DE }
