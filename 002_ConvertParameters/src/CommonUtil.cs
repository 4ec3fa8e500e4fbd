/*
 * Truncates a float toward zero at a chosen number of decimal digits.
 */
using UnityEngine;

public class CommonUtil
{
    public CommonUtil()
    {
    }

    public static float ToRoundDown(float val, int iDigits)
    {
        float factor = Mathf.Pow(10.0f, iDigits);
        // With val 2.567 and 2 digits, 256.7 floors to 256 and gives 2.56. With val -2.567, the
        // result ceils to -2.56.
        return (val > 0) ? Mathf.Floor(val * factor) / factor :
            Mathf.Ceil(val * factor) / factor;
    }
}
