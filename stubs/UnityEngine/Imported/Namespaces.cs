// Stand-in for namespaces the scripts import but use nothing from: DOTween's DG.Tweening, the
// Screenshot Creator plugin's DarkArtsStudios.ScreenshotCreator and Unity's
// UnityEngine.SocialPlatforms.Impl. One placeholder type each lets the imports resolve.
namespace DG.Tweening { internal static class NamespacePlaceholder { } }
namespace DarkArtsStudios.ScreenshotCreator { internal static class NamespacePlaceholder { } }
namespace UnityEngine.SocialPlatforms.Impl { internal static class NamespacePlaceholder { } }
