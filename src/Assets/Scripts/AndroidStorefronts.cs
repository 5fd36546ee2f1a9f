//The Android store the build is for
public enum AndroidStorefronts { Google, Amazon }
