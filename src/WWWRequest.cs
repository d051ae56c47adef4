public class WWWRequest
{
}
