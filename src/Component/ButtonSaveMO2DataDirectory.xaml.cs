/*
 * Declares a class whose only member is a private method with an empty body.
 */
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using SL_Anim_Toggle_Tool.Model;
using SL_Anim_Toggle_Tool.Services;

namespace SL_Anim_Toggle_Tool.Component
{
    public class ButtonSaveMO2DataDirectory
    {
        private void Save_MO2_DataDirectory()
        {

        }
    }
}
