/*
 * Gathers fixed tuning numbers for French, English and German weapons, a lookup from texture to
 * WeaponType, and the reload sounds. There is one shared instance, built the first time Instance
 * is read. Building it reads three sounds from AssetManager, so AssetManager must hold those
 * entries by then. The lookup starts empty and only grows through SetWeaponType.
 */
namespace WeaponTypes;
using System.Collections.Generic;
using SFML.Audio;
using SFML.Graphics;
using SFML.System;
using Game_Assets;


public class WeaponManager
{
    private static WeaponManager instance;

    /// <summary>
    /// The first read builds the instance, so the AssetManager sound lookups in the field
    /// initializers run at that moment.
    /// </summary>
    public static WeaponManager Instance

    {
        get
        {
            if (instance == null)
            {
                instance = new WeaponManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Each weapon has a group of seven constants: bulletCounterMax, bulletCounterAI,
    /// reloadCounterMax, magazine, magazineMax, ammo and damage. In every group, magazine and
    /// magazineMax hold the same value.
    /// </summary>
    public const int bulletCounterMax_FRA_rifle = 40;

    public const int bulletCounterAI_FRA_rifle = 30;

    public const int reloadCounterMax_FRA_rifle = 100;

    public const int magazine_FRA_rifle = 8;

    public const int magazineMax_FRA_rifle = 8;

    public const int ammo_FRA_rifle = 40;

    public const int damage_FRA_rifle = 20;

    public const int bulletCounterMax_FRA_lmg = 20;

    public const int bulletCounterAI_FRA_lmg = 50;

    public const int reloadCounterMax_FRA_lmg = 110;

    public const int magazine_FRA_lmg = 20;

    public const int magazineMax_FRA_lmg = 20;

    public const int ammo_FRA_lmg = 80;

    public const int damage_FRA_lmg = 30;

    /// <summary>
    /// The tank group differs from the small-arms groups: its magazine holds one round, it does 100
    /// damage, and its bulletCounter values are much higher.
    /// </summary>
    public const int bulletCounterMax_FRA_tank = 200;

    public const int bulletCounterAI_FRA_tank = 150;

    public const int reloadCounterMax_FRA_tank = 100;

    public const int magazine_FRA_tank = 1;

    public const int magazineMax_FRA_tank = 1;

    public const int ammo_FRA_tank = 20;

    public const int damage_FRA_tank = 100;

    public const int bulletCounterMax_ENG_rifle = 40;

    public const int bulletCounterAI_ENG_rifle = 30;

    public const int reloadCounterMax_ENG_rifle = 60;

    public const int magazine_ENG_rifle = 10;

    public const int magazineMax_ENG_rifle = 10;

    public const int ammo_ENG_rifle = 40;

    public const int damage_ENG_rifle = 20;

    public const int bulletCounterMax_GER_rifle = 40;

    public const int bulletCounterAI_GER_rifle = 30;

    public const int reloadCounterMax_GER_rifle = 60;

    public const int magazine_GER_rifle = 5;

    public const int magazineMax_GER_rifle = 5;

    public const int ammo_GER_rifle = 35;

    public const int damage_GER_rifle = 25;

    public const int bulletCounterMax_GER_smg = 10;

    public const int bulletCounterAI_GER_smg = 30;

    public const int reloadCounterMax_GER_smg = 60;

    public const int magazine_GER_smg = 32;

    public const int magazineMax_GER_smg = 32;

    public const int ammo_GER_smg = 128;

    public const int damage_GER_smg = 20;

    public const int bulletCounterMax_GER_lmg = 10;

    public const int bulletCounterAI_GER_lmg = 30;

    public const int reloadCounterMax_GER_lmg = 200;

    public const int magazine_GER_lmg = 100;

    public const int magazineMax_GER_lmg = 100;

    public const int ammo_GER_lmg = 200;

    public const int damage_GER_lmg = 25;

    /// <summary>
    /// The lookup is keyed by the Texture object itself. It starts with no entries, and nothing in
    /// this class removes any.
    /// </summary>
    public readonly Dictionary<SFML.Graphics.Texture, WeaponType> WeaponTypes = new()
    {

    };

    /// <summary>
    /// These initializers run before the private constructor body whenever the single instance is
    /// created.
    /// </summary>
    public Sound reloadRifle = AssetManager.Instance.Sounds["ReloadRifle"];
    public Sound reloadLMG = AssetManager.Instance.Sounds["ReloadLMG"];

    public Sound reloadTank = AssetManager.Instance.Sounds["ReloadTank"];

    private WeaponManager()
    {

    }

    public void SetWeaponType(SFML.Graphics.Texture texture, WeaponType weaponType)
    {
        // Dictionary.Add throws ArgumentException if the same texture is added twice, so each
        // texture can be registered only once.
        WeaponTypes.Add(texture, weaponType);
    }
}
