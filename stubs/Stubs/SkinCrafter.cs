// Stand-in for the skinning component the main window declares; nothing is called on it.
namespace DMSoft
{
    public class SkinCrafter : System.ComponentModel.Component
    {
    }
}
