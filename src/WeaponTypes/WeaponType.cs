/// <summary>
/// The kind of weapon a soldier texture carries. It picks the bullet a soldier fires.
/// </summary>
public enum WeaponType
{
    Rifle,
    SMG,
    LMG,
    Grenade
}
