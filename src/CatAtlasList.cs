/*
 * Maps a one-based cat number to the atlas holding that cat's sprites, using only catAtlasList;
 * the other atlas and sprite fields are public references held alongside it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ねこアトラスを取得する用のクラス.
/// </summary>
public class CatAtlasList : MonoBehaviour {
    /// <summary>アトラス内のネコ数.</summary>
    private const int AtlasInCatNum = 8;
    /// <summary>ショップ用アトラス.</summary>
    public UIAtlas shopAtlas;
    /// <summary>ノーマル画像.</summary>
    public UISprite normalSprite;
    /// <summary>アイテム用アトラス.</summary>
    public UIAtlas itemAtlas;
    /// <summary>アニメーション用アトラス.</summary>
    public UIAtlas animetionAtlas;
    /// <summary>SNS用.</summary>
    public UIAtlas collectionAtlas;
    /// <summary>ねこアトラスのリスト.</summary>
    public List<UIAtlas> catAtlasList = new List<UIAtlas>();

    /// <summary>
    /// ねこ番号から所定のアトラスを返す.
    /// </summary>
    /// <param name="catNo">
    /// 1スタートのねこ番号が渡ってくる.
    /// </param>
    public UIAtlas GetAtlas(int catNo) {
        // ガード処理.
        if (catAtlasList == null || catAtlasList.Count <= 0) {
            // Callers must handle null when no atlases are assigned.
            return null;
        }

        // 最後のねこ（通行止め王子）はリストの最後に入っているのでそのまま返す（ハッピー王子はアトラス内に2匹いるので特別処理しない）.
        if (catNo == 10) {
            // Number 10 skips the division and always takes the last entry.
            return catAtlasList [catAtlasList.Count - 1];
        }

        // 0スタートじゃないと面倒なので-1しておく（ハッピー王子とか通行止め王子は例外なので考えない）.
        catNo -= 1;

        // AtlasInCatNum匹/アトラスなのでAtlasInCatNum匹単位に分割する.
        catNo /= AtlasInCatNum;

        // ガード処理.
        if (catNo < 0 || catNo >= catAtlasList.Count) {
            // Out-of-range numbers fall back to the first atlas; with two atlases, cat 20 gives
            // 19/8=2, so index 0.
            return catAtlasList[0];
        }

        // Cat 9 gives 8/8=1, the second atlas; cat 8 gives 7/8=0.
        return catAtlasList [catNo];
    }
}
