/*
 * Provides a static helper that sets the case of a single typed character from the current Shift
 * key state.
 */
using UnityEngine;

public class iOS_Support : MonoBehaviour
{
    public static string InputField_First_Letter(string Caractere)
    {
        // Strings that are not exactly one character long are returned unchanged, e.g. a with
        // Shift held becomes A.
        if (Caractere.Length == 1)
        {
            if ((Input.GetKey(KeyCode.RightShift)) || (Input.GetKey(KeyCode.LeftShift)))
            {
                Caractere = Caractere.ToUpper();
            }
            else
            {
                Caractere = Caractere.ToLower();
            }
        }
        return Caractere;
    }
}
