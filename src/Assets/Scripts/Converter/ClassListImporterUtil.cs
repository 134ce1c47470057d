/// <summary>
/// Holds one shared, read-only keyword string as a static field.
/// </summary>
class ClassListImporterUtil
{
    public static readonly string KEY_WORD = "メッセージ";
}
