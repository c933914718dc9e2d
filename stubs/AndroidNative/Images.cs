// Plain stand-in for the image manager of the Android Native plugin (SA.Android.GMS.Common.Images), written for
// this project from what GauntletMenuController calls. Nothing is downloaded or decoded: an image uri gives a
// blank texture of icon size, an empty uri fails.
using System;
using SA.Android.GMS.Common;
using UnityEngine;

namespace SA.Android.GMS.Common.Images
{
    public class AN_ImageLoadResult : AN_Result
    {
        public Texture2D Image { get; }

        internal AN_ImageLoadResult(Texture2D image) : base(image != null)
        {
            Image = image;
        }
    }

    public class AN_ImageManager
    {
        const int iconSize = 96;

        public void LoadImage(string uri, Action<AN_ImageLoadResult> callback)
        {
            Texture2D image = null;
            if (!string.IsNullOrEmpty(uri))
            {
                image = new Texture2D(iconSize, iconSize);
                image.name = uri;
            }
            callback?.Invoke(new AN_ImageLoadResult(image));
        }
    }
}
