/// <summary>
/// Three cart kinds; Shop is 0 and is therefore the default value.
/// </summary>
public enum CartType
{
    Shop,
    SlideOutOffer,
    ModalPanel
}
