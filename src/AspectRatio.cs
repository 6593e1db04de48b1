/*
 * Reduces a width and height to a small ratio, returned as Vector2(numerator, denominator), by
 * searching for the smallest whole multiplier that turns the width-to-height quotient into a whole
 * number at two-decimal precision. The four overloads repeat the same search for int or Vector2
 * input, and the two taking debug also write the result to the Unity log.
 */
using UnityEngine;
using System;

public static class AspectRatio{
    public static Vector2 GetAspectRatio(int x, int y) {
        float xy = (float)x/(float)y;
        int resolutionMultiplierUntillMatch = 0;
        // The loop has no upper bound and ends only once a multiplier matches.
        while(true) {
            resolutionMultiplierUntillMatch++;
            // For 1920x1080 the quotient 1.7777... fails at 1 through 8 and first matches at 9,
            // where 16.00 equals 16, so the result is (16, 9).
            if(Math.Round(xy * resolutionMultiplierUntillMatch, 2) == Mathf.RoundToInt(xy * resolutionMultiplierUntillMatch)) {
                break;
            }
        }
        return new Vector2((float)Math.Round(xy * resolutionMultiplierUntillMatch, 2), resolutionMultiplierUntillMatch);
    }
    public static Vector2 GetAspectRatio(Vector2 xy) {
        float aspect = xy.x / xy.y;
        int resolutionMultiplierUntillMatch = 0;
        while(true) {
            resolutionMultiplierUntillMatch++;
            if(Math.Round(aspect * resolutionMultiplierUntillMatch, 2) == Mathf.RoundToInt(aspect * resolutionMultiplierUntillMatch)) {
                break;
            }
        }
        return new Vector2((float)Math.Round(aspect * resolutionMultiplierUntillMatch, 2), resolutionMultiplierUntillMatch);
    }
    public static Vector2 GetAspectRatio(int x, int y, bool debug) {
        float xy = (float)x / (float)y;
        int resolutionMultiplierUntillMatch = 0;
        while(true) {
            resolutionMultiplierUntillMatch++;
            if(Math.Round(xy * resolutionMultiplierUntillMatch, 2) == Mathf.RoundToInt(xy * resolutionMultiplierUntillMatch)) {
                break;
            }
        }
        if(debug) {
            // Logs the unrounded product, so the text can differ slightly from the returned value.
            UnityEngine.Debug.Log("Aspect ratio is " + (xy * resolutionMultiplierUntillMatch) + ":" + resolutionMultiplierUntillMatch + " (Resolution: " + x + "x" + y + ")");
        }
        return new Vector2((float)Math.Round(xy * resolutionMultiplierUntillMatch, 2), resolutionMultiplierUntillMatch);
    }
    public static Vector2 GetAspectRatio(Vector2 xy, bool debug) {
        float aspect = xy.x / xy.y;
        int resolutionMultiplierUntillMatch = 0;
        while(true) {
            resolutionMultiplierUntillMatch++;
            if(Math.Round(aspect * resolutionMultiplierUntillMatch, 2) == Mathf.RoundToInt(aspect * resolutionMultiplierUntillMatch)) {
                break;
            }
        }
        if(debug) {
            UnityEngine.Debug.Log("Aspect ratio is " + (aspect * resolutionMultiplierUntillMatch) + ":" + resolutionMultiplierUntillMatch + " (Resolution: " + xy.x + "x" + xy.y + ")");
        }
        return new Vector2((float)Math.Round(aspect * resolutionMultiplierUntillMatch, 2), resolutionMultiplierUntillMatch);
    }
}
