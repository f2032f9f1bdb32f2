/*
 * Builds a table of 10000 distinct six-character codes drawn from Chars and hands out one at
 * random as the player's own code. A friend's code is accepted only if it is in the table and
 * differs from the player's.
 */
using UnityEngine;

public class FriendCode:MonoBehaviour {

    public string Chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
    public string[] Codes = new string[10000];

    public bool IsValidCode(string code)
    { 
        // the code should different from mine!
        if (code == GameManager.Instance.PData.Fcode)
        {
            return false;
        }

        for(int i = 0; i < 10000; ++i)
        {
            if(Codes[i] == code){
                return true;
            }
        }
        return false;
    }

    public string GetOriginalCode()
    {
        // Reseeds Unity's shared random generator from a new GUID hash, which also changes the
        // sequence that every later Random call sees.
        int seed = System.Guid.NewGuid().GetHashCode();
        Random.seed = seed;
        Debug.Log("Initializing for my friend code, the seed is: " + Random.seed);
        return Codes[Random.Range(0, 10000)];
    }

    public string GetRandomCode()
    {
        string code = string.Empty;
        for(int i = 0; i < 6; i++)
        {
            char c = Chars[Random.Range(0,Chars.Length - 1)];
            code += c;
        }
        return code;
    }

    private bool CodesExists(string code)
    {
        for(int i = 0; i < 10000; ++i)
        {
            if(Codes[i] == code){
                return true;
            }
        }
        return false;
    }

    public void GenerateCodes()
    {
        Codes = new string[10000];
        for(int i = 0; i < 10000; ++i)
        {
            string code = GetRandomCode();
            // Retries until the code is not already in the table, so the 10000 entries stay
            // unique.
            while(CodesExists(code))
            {
                code = GetRandomCode();
            }

            Codes[i] = code;
        }
    }
}
