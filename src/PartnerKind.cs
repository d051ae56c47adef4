/// <summary>
/// Identifiers take implicit values from zero in declaration order and the trailing comments note
/// some of them, so inserting a member shifts every later value and breaks those notes.
/// </summary>
public enum PartnerKind
{
    None,
    Cheats,
    Dalderio,
    Inbox,
    Facebook, //4
    Soomla,
    Ok, //6
    Vk, //7
    Kongregate, //8
    Moimir,
    Samsung, //10
    Nopay,
    Fog,
    NotDoppler, //13
    DalderioStandalone,
    SoditaMobile, //15
    WildTangent, //16
    OkAndroid, //17
    Unknown,
    UC, //19
    NetDragon,
    WeChat, //21
    PlaystoreAndroid, //22
    Amazon, //23
    Draugiem, //24
    AppStoreiOS, //25
    MiniJ, //26
    ToomkyGames, //27
    GooglePlus, //28
    WindowsPhone, //29
    Xiaomi, //30
}
