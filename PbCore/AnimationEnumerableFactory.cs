/*
 * Builds the enumerator over an animation's extended points, returning null when it cannot start
 * from the given item.
 */
namespace PbCore
{
    /// <summary>
    /// 拡張TakeしたHoHo動画ポイントを列挙するクラスの作成用static関数
    /// </summary>
    public static class AnimationEnumerableFactory
    {
        /// <summary>
        /// クラスを作成
        /// </summary>
        /// <param name="header">対象となるHoHo動画ポイントのヘッダー</param>
        /// <param name="direction">取得する方向</param>
        /// <returns>クラス</returns>
        public static IAnimationEnumerable Create(IAnimation header, AnimationEnumerableDirection direction)
        {
            if (header == null)
            {
                return null;
            }
            // An item whose extend type is Tail gets null, just like a missing header; any other
            // type is wrapped with the requested direction.
            if (header.AnimationExtendType == AnimationExtendType.Tail)
            {
                return null;
            }
            return new AnimationEnumerable(header, direction);
        }
    }
}
