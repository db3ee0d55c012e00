namespace Fenlalio.Translator.Entities.Core
{
    /// <summary>
    /// The kind of text a sentence holds; stored as its number.
    /// </summary>
    public enum SentenceTypeEnum
    {
        BaseSentence = 0,
        Generic = 1,
        PageTitle = 2,
        Title1 = 3,
        GridTitle = 4,
        Label = 5,
        HelpText = 6,
        ShortText = 7,
        Either = 8,
        TextComments = 9,
        GeoLocation = 10,
    }

    /// <summary>
    /// The kind of a sentence group; stored as its number.
    /// </summary>
    public enum SentenceGroupTypeEnum
    {
        Label = 0,
        LabelNrf = 1,
        Layout = 2,
        LoadedFromDataBaseClient = 3,
    }
}
