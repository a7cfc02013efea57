namespace Teacher.module.viewModels;

/// <summary>
/// Image whose measured size keeps the natural aspect ratio of its source under any combination of
/// open and fixed constraints.
/// </summary>
internal class ImageFit : Image
{
    protected override Size MeasureOverride(double widthConstraint, double heightConstraint)
    {
        // Measures with no limits so the result is the source's natural size, which every branch
        // below scales from.
        var imagesize = base.MeasureOverride(double.PositiveInfinity, double.PositiveInfinity);

        var aspectRatio = imagesize.Width / imagesize.Height;
        // NaN comes from 0/0, when nothing is loaded yet; the natural size is returned unchanged.
        if (double.IsNaN(aspectRatio))
        {
            return imagesize;
        }

        // if the height is not constrained
        else if (double.IsInfinity(heightConstraint))
        {
            // use the original image size
            if (double.IsInfinity(widthConstraint))
            {
                widthConstraint = imagesize.Width;
                heightConstraint = imagesize.Height;
            }

            // use the width and compute the height
            else
            {
                heightConstraint = widthConstraint * imagesize.Height / imagesize.Width;
            }

        }
        // if the width is not constrained, use the height and compute the width
        else if (double.IsInfinity(widthConstraint))
        {
            widthConstraint = heightConstraint * imagesize.Width / imagesize.Height;
        }

        // if both are constrained, scale the image to fit inside them
        else
        {
            var constraintRatio = widthConstraint / heightConstraint;
            // Scales by whichever side fills first. Example: a 200x100 image (ratio 2) in 300x300
            // (ratio 1) scales by 300/200 = 1.5, giving 300x150.
            var changeRatio = aspectRatio >= constraintRatio ? widthConstraint / imagesize.Width : heightConstraint / imagesize.Height;

            widthConstraint = imagesize.Width * changeRatio;
            heightConstraint = imagesize.Height * changeRatio;
        }

        imagesize = new Size(widthConstraint, heightConstraint);
        return imagesize;
    }
}
