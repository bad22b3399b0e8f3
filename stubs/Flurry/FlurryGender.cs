// Stand-in for the Flurry analytics plug-in's FlurryGender.
public enum FlurryGender { FEMALE, MALE }
