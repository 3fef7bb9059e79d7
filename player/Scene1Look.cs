// Scene 1: the look. ModelController gets the UI language table (loaded as the editor loader filled it) and the
// mode menus; the main menu's buttons, the dark/light skin and its targets, text styles, background panels, logo,
// scrollbar, canvas scale and orientation sizes; the camera's depth mode and its colour shortcut (key C).
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scene1
    {
        static partial void BuildLook()
        {
            MainCamera.AddComponent<EnableCameraDepthInForward>();
            MainCamera.AddComponent<SetBackground>();
            var back = MainCamera.AddComponent<EditorBackColorChange>();
            back.BackColorGrey = new Color(0.5f, 0.5f, 0.5f, 1f);
            back.BackColorBlack = Color.black;
            MainCamera.AddComponent<KeyboardShortcuts>()._ShortCuts = new[] { new KeyboardShortcuts.ShortCuts { Keys = KeyCode.C, MethodCall = "ColorChangeBack" } };

            var root = Canvas.transform;
            if (Canvas.GetComponent<CanvasScaler>() == null) Canvas.AddComponent<CanvasScaler>();
            var dynamic = Canvas.AddComponent<SetDynamicUI>();
            dynamic.IniLocalScale = 1f;
            dynamic.InitialScaleLoc = 1f;
            Ui.Add<Image>("Logo", root).gameObject.AddComponent<SetLogo>();

            var info = Panel("InfoPanel", root);
            var infoText = Styled(Ui.Text("InfoText", info.transform), SetFont.FontTypeCategory.Description);
            var rootText = Styled(Ui.Text("RootText", info.transform), SetFont.FontTypeCategory.Parents);
            Styled(Ui.Add<TextMeshProUGUI>("Title", info.transform), SetFont.FontTypeCategory.Header);
            var scroll = Ui.Add<Scrollbar>("InfoScroll", info.transform);
            scroll.gameObject.AddComponent<Image>();
            scroll.gameObject.AddComponent<SetScrollBar>();
            var copy = Ui.Add<TextMeshProUGUI>("InfoCopy", info.transform).gameObject.AddComponent<CopyText>();
            copy.SourceCopy = infoText;
            copy.SourceCopyScrollbar = scroll;
            var dis = new Image[5];
            for (int i = 0; i < 5; i++) dis[i] = Panel("DisTextBack" + (i + 1), root);
            var orientation = Canvas.AddComponent<OrientetionControllerUI>();
            orientation.infoHolder = info.gameObject;
            orientation.disHolder = dis[0].gameObject;
            orientation.InfoHolderWidthPortrait = 300; orientation.InfoHolderHeightPortrait = 420;
            orientation.InfoHolderWidthLandscape = 420; orientation.InfoHolderHeightLandscape = 300;
            orientation.disHolderWidthPortrait = 300; orientation.disHolderHeightPortrait = 200;
            orientation.disHolderWidthLandscape = 360; orientation.disHolderHeightLandscape = 160;
        }

        static Image Panel(string name, Transform parent)
        {
            var image = Ui.Add<Image>(name, parent);
            image.gameObject.AddComponent<SetBackground>().AddShadow = true;
            return image;
        }

        static T Styled<T>(T text, SetFont.FontTypeCategory category) where T : Component
        {
            text.gameObject.AddComponent<SetFont>()._fontTypeCategory = category;
            return text;
        }
    }
}
