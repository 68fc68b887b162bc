/*
 * Fills the public integer fields from a level text asset of key=value lines. Each matching key
 * overwrites its field, unknown keys and blank lines are skipped, and a field whose key never
 * appears keeps its earlier value.
 */
using UnityEngine;
using System.IO;

public class LevelConfig : MonoBehaviour {

    /// <summary>
    /// Every count starts at 0 until LoadInfoFromFile finds its key.
    /// </summary>
    public int hp = 0;
    public int Bullet = 0;
    public int Projectile = 0;
    public int Missile = 0;
    public int Soldier = 0;
    public int Tank = 0;
    public int Jet = 0;
    public int HelicopterGun = 0;
    public int HelicopterRocket = 0;

    public void LoadInfoFromFile(TextAsset level)
    {
        StringReader reader = new StringReader(level.text);
        string line = "";
        while ((line = reader.ReadLine()) != null)
        {
            // Only the key is trimmed, and the match is case-sensitive, so "tank=3" is ignored.
            // int.Parse allows spaces around the value, so "Tank = 3" sets Tank to 3. For "a=b=c",
            // only "b" is read. A listed key with no '=' has no second element and throws.
            string[] _info = line.Split('=');
            _info[0] = _info[0].Trim();
            if (_info[0].Equals("hp"))
            {
                hp = int.Parse(_info[1]);
            }
            else if (_info[0].Equals("Bullet"))
            {
                Bullet = int.Parse(_info[1]);
            }
            else if (_info[0].Equals("Projectile"))
            {
                Projectile = int.Parse(_info[1]);
            }
            else if (_info[0].Equals("Missile"))
            {
                Missile = int.Parse(_info[1]);
            }
            else if (_info[0].Equals("Soldier"))
            {
                Soldier = int.Parse(_info[1]);
            }
            else if (_info[0].Equals("Tank"))
            {
                Tank = int.Parse(_info[1]);
            }
            else if (_info[0].Equals("Jet"))
            {
                Jet = int.Parse(_info[1]);
            }
            else if (_info[0].Equals("HelicopterGun"))
            {
                HelicopterGun = int.Parse(_info[1]);
            }
            else if (_info[0].Equals("HelicopterRocket"))
            {
                HelicopterRocket = int.Parse(_info[1]);
            }
        }
        reader.Close();
    }
}
