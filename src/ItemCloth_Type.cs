/// <summary>
/// The body part a cloth item is worn on. Hair to Transform are the fitting slots 0 to 17; Eyebrow
/// is a face detail outside the slots.
/// </summary>
public enum ItemCloth_Type
{
    ItemCloth_Type_Hair = 0,
    ItemCloth_Type_Face = 1,
    ItemCloth_Type_Body = 2,
    ItemCloth_Type_Gloves = 3,
    ItemCloth_Type_Leg = 4,
    ItemCloth_Type_Cap = 5,
    ItemCloth_Type_Facial_Content = 6,
    ItemCloth_Type_Shoulders = 7,
    ItemCloth_Type_Wing = 8,
    ItemCloth_Type_LeftHand = 9,
    ItemCloth_Type_RightHand = 10,
    ItemCloth_Type_Wrist = 11,
    ItemCloth_Type_Hip = 12,
    ItemCloth_Type_Socks = 13,
    ItemCloth_Type_Feet = 14,
    ItemCloth_Type_Skin = 15,
    ItemCloth_Type_Suit = 16,
    ItemCloth_Type_Transform = 17,
    ItemCloth_Type_MAX = 18,
    ItemCloth_Type_Eyebrow = 19,
}
