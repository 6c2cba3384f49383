namespace SL_Anim_Toggle_Tool
{
    public partial class App : System.Windows.Application
    {
    }
}
