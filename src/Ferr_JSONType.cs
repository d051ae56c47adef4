/// <summary>
/// Kinds of JSON value: string, number, object, array or boolean.
/// </summary>
public enum Ferr_JSONType
{
	String,
    Number,
    Object,
    Array,
    Bool
}
