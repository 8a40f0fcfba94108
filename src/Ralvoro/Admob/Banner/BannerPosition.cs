/*
 * Banner placements, whose member order fixes the int each one sends to the plugin.
 */
namespace Ralvoro.Admob.Banner
{
public class BannerPosition {
        public enum PositionType
        {
                LeftTop, TopCenter, RightTop,
                LeftDown, DownCenter, RightDown
        }
}

}
