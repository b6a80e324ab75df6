// Replacement for LitJson's JsonWriter: only named as a parameter type by src/LitJson/Def.cs.
namespace LitJson
{
    public class JsonWriter
    {
    }
}
