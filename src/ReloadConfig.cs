/*
 * Reads a JSON array whose i-th entry holds reload settings for BasicParams.WeaponTypeFromInt(i)
 * and stores them on the existing PlayerWeapon entries, so PlayerWeaponConfig.Init must run first.
 * Reading stops after six entries or at the first entry with no green value.
 */
using SimpleJSON;

public class ReloadConfig
{
    public void Init(string text)
    {


        JSONNode node = JSON.Parse(text);
        for (int i = 0; i < 6; i++)
        {
            try
            {
                if (node[i]["green"] == null)
                {
                    break;
                }
            }
            catch
            {
                break;
            }

            int green = (node[i])["green"].AsInt;
            int orange = (node[i])["orange"].AsInt;
            int white = (node[i])["white"].AsInt;
            // Speed is given in milliseconds as an integer; for example, 1500 becomes 1.5.
            float speed = (node[i])["speed"].AsInt / 1000f;
            int complex = (node[i])["complexity"].AsInt;

            PlayerWeaponConfig.Weapon[BasicParams.WeaponTypeFromInt(i)].GreenLepets = green;
            PlayerWeaponConfig.Weapon[BasicParams.WeaponTypeFromInt(i)].OrangeLepets = orange;
            PlayerWeaponConfig.Weapon[BasicParams.WeaponTypeFromInt(i)].WiteLepets = white;
            PlayerWeaponConfig.Weapon[BasicParams.WeaponTypeFromInt(i)].Speed = speed;
            PlayerWeaponConfig.Weapon[BasicParams.WeaponTypeFromInt(i)].Complexity = complex;
        }


    }

}
