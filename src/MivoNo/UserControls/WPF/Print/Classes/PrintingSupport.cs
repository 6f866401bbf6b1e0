using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows;
using System.IO;
using MivoNo.UserControls.WPF.Print.BusinessObjects;
using System.Windows.Controls;
using MivoNo.UserControls.WPF.Print.Enumerations;

namespace MivoNo.UserControls.WPF.Print.Classes
{
    /// <summary>
    /// Fits images, visuals and flow documents to the selected paper size and orientation, and
    /// produces one visual for printing and one for preview.
    /// </summary>
    internal class PrintingSupport
    {
        #region Member Variables

        /// <summary>
        /// Created eagerly as a static field, so every caller that goes through Instance shares
        /// this one object.
        /// </summary>
        private static PrintingSupport printSupport = new PrintingSupport();

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new instance of the PrintingSupport class.
        /// </summary>
        public PrintingSupport()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// An internal property that represents a singleton instance of the PrintingSupport object.
        /// </summary>
        /// <value>PrintingSupport instance.</value>
        internal static PrintingSupport Instance
        {
            get { return printSupport; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds and returns the DocumentPaginator that is to be sent further to the printer.
        /// </summary>
        internal DocumentPaginator GetDocumentPaginator(FlowDocument flowDocument)
        {
            // Get the Printer Characteristics.
            double printableAreaWidth = 0.0;
            double printableAreaHeight = 0.0;
            double availablePaperWidth = 0.0;
            double availablePaperHeight = 0.0;
            double nonprintableMarginTop = 0.0;
            double nonprintableMarginLeft = 0.0;
      
            // Passing Unknown keeps the paper in its native orientation, because only Landscape
            // swaps width and height.
            GetPaperCharacteristics(System.Printing.PageOrientation.Unknown, out printableAreaWidth, out printableAreaHeight,
                                    out availablePaperWidth, out availablePaperHeight,
                                    out nonprintableMarginTop, out nonprintableMarginLeft);

            NativePrintSupport nativePrintSupport = NativePrintSupport.Instance;
            // These values are read but not used afterwards; the paginator below gets its size
            // from the out values instead.
            double printableAreaWidth1 = nativePrintSupport.PageImageableArea.OriginWidth;
            double printableAreaHeight1 = nativePrintSupport.PageImageableArea.OriginHeight;
                
            // The "as" cast yields null only for a null argument, since FlowDocument always
            // implements IDocumentPaginatorSource.
            IDocumentPaginatorSource documentPaginatorSource = flowDocument as IDocumentPaginatorSource;
            DocumentPaginator paginatorForPrintDocument = documentPaginatorSource.DocumentPaginator;

            // Wraps the document's own paginator with the document page size and the printable
            // area computed above.
            paginatorForPrintDocument = new PrintAppDocumentPaginator(paginatorForPrintDocument,
                                            new System.Windows.Size(flowDocument.PageWidth, flowDocument.PageHeight),
                                            new System.Windows.Size(printableAreaWidth, printableAreaHeight));

            return paginatorForPrintDocument;
        }

        /// <summary>
        /// Builds the DrawingVisual, Displayable and Printable. The returns value is the 
        /// displayable drawing visual whereas the Printable drawing visual is an output parameter.
        /// </summary>
        /// <param name="uri">Source URI of the image to be printed.</param>
        /// <param name="existingOrientation">Orientation to for consideration. Either PageOrientation.Landscape or PageOrientation.Portrait.</param>
        /// <param name="desiredOrientation">Orientation of hte printer selected.</param>
        /// <param name="isMeantForPreview">Flag to indicate whether the visual is meant for preview.</param>
        /// <param name="isLandscape">Flag that indicates whether the desired orientation is landscape.</param>
        /// <param name="drawingVisualForPrinting">DrawingVisual to be sent to the printer.</param>
        /// <returns>Returns the DrawingVisual to be displayed on the PrintPreview window.</returns>
        internal DrawingVisual GetDrawingVisual(Uri uri, PageOrientation existingOrientation, System.Printing.PageOrientation desiredOrientation, bool isMeantForPreview,
                                                out bool isLandscape, out DrawingVisual drawingVisualForPrinting)
        {
            BitmapImage bmpImage = Conversion.ConvertToBitmapImage(uri);

            return GetDrawingVisualCommonFunctionality(bmpImage, existingOrientation, desiredOrientation, isMeantForPreview,
                                                       out isLandscape, out drawingVisualForPrinting);
        }

        /// <summary>
        /// Builds the DrawingVisual, Displayable and Printable. The returns value is the 
        /// displayable drawing visual whereas the Printable drawing visual is an output parameter.
        /// </summary>
        /// <param name="source">Source of the image.</param>
        /// <param name="existingOrientation">Orientation to for consideration. Either PageOrientation.Landscape or PageOrientation.Portrait.</param>
        /// <param name="desiredOrientation">Orientation of hte printer selected.</param>
        /// <param name="isMeantForPreview">Flag to indicate whether the visual is meant for preview.</param>
        /// <param name="isLandscape">Flag that indicates whether the desired orientation is landscape.</param>
        /// <param name="drawingVisualForPrinting">DrawingVisual to be sent to the printer.</param>
        /// <returns>Returns the DrawingVisual to be displayed on the PrintPreview window.</returns>
        internal DrawingVisual GetDrawingVisual(ImageSource source, PageOrientation existingOrientation, PageOrientation desiredOrientation, bool isMeantForPreview,
                                                out bool isLandscape, out DrawingVisual drawingVisualForPrinting)
        {
            BitmapImage bmpImage = Conversion.ConvertToBitmapImage(source);

            return GetDrawingVisualCommonFunctionality(bmpImage, existingOrientation, desiredOrientation, isMeantForPreview,
                                                       out isLandscape, out drawingVisualForPrinting);
        }

        /// <summary>
        /// Builds the DrawingVisual, Displayable and Printable. The returns value is the 
        /// displayable drawing visual whereas the Printable drawing visual is an output parameter.
        /// </summary>
        /// <param name="visual">Visual of the element to be printed.</param>
        /// <param name="existingOrientation">Orientation to for consideration. Either PageOrientation.Landscape or PageOrientation.Portrait.</param>
        /// <param name="desiredOrientation">Orientation of hte printer selected.</param>
        /// <param name="isMeantForPreview">Flag to indicate whether the visual is meant for preview.</param>
        /// <param name="isLandscape">Flag that indicates whether the desired orientation is landscape.</param>
        /// <param name="drawingVisualForPrinting">DrawingVisual to be sent to the printer.</param>
        /// <returns>Returns the DrawingVisual to be displayed on the PrintPreview window.</returns>
        internal DrawingVisual GetDrawingVisual(Visual visual, PageOrientation existingOrientation, PageOrientation desiredOrientation, bool isMeantForPreview,
                                                out bool isLandscape, out DrawingVisual drawingVisualForPrinting)
        {
            // The bounds are truncated to whole pixels, so a visual with no content gives zero
            // size and RenderTargetBitmap rejects it.
            Rect size = VisualTreeHelper.GetDescendantBounds(visual);
            // At 96 dpi one pixel equals one device-independent unit, so the bitmap size matches
            // the layout size.
            RenderTargetBitmap rendBmp = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
            rendBmp.Render(visual);

            MemoryStream encodedStream = new MemoryStream();
            BitmapEncoder bmpEncoder = new BmpBitmapEncoder();
            bmpEncoder.Frames.Add(BitmapFrame.Create(rendBmp));
            bmpEncoder.Save(encodedStream);

            // The image is decoded from a copy of the encoded bytes. OnLoad caching reads
            // everything during EndInit, so both streams can be disposed straight after.
            MemoryStream tempStream = new MemoryStream(encodedStream.ToArray());

            BitmapImage bmpImage = new BitmapImage();
            bmpImage.BeginInit();
            bmpImage.CacheOption = BitmapCacheOption.OnLoad;
            bmpImage.StreamSource = tempStream;
            // Setting only the width keeps the aspect ratio while decoding.
            bmpImage.DecodePixelWidth = (int)size.Width;

            bmpImage.EndInit();
            encodedStream.Dispose();
            tempStream.Dispose();

            return GetDrawingVisualCommonFunctionality(bmpImage, existingOrientation, desiredOrientation, isMeantForPreview,
                                                       out isLandscape, out drawingVisualForPrinting);
        }

        /// <summary>
        /// Builds the DrawingVisual, Displayable and Printable. The returns value is the 
        /// displayable drawing visual collection whereas the Printable drawing visual 
        /// collection is an output parameter.
        /// </summary>
        /// <param name="flowDocument">Target FlowDocument to be printed.</param>
        /// <param name="existingOrientation">Orientation to for consideration. Either PageOrientation.Landscape or PageOrientation.Portrait.</param>
        /// <param name="desiredOrientation">Orientation of hte printer selected.</param>
        /// <param name="isMeantForPreview">Flag to indicate whether the visual is meant for preview.</param>
        /// <param name="isLandscape">Flag that indicates whether the desired orientation is landscape.</param>
        /// <param name="drawingVisualollectionForPrinting">DrawingVisual collection to be sent to the printer.</param>
        /// <returns>Returns the DrawingVisual collection to be displayed on the PrintPreview window.</returns>
        internal List<DrawingVisual> GetDrawingVisual(FlowDocument flowDocument, PageOrientation existingOrientation, System.Printing.PageOrientation desiredOrientation, bool isMeantForPreview,
                                                      out bool isLandscape, out List<DrawingVisual> drawingVisualollectionForPrinting)
        {
            DrawingVisual drawingvisual;
            List<DrawingVisual> displayableVisualCommpressedCollection = new List<DrawingVisual>();
            drawingVisualollectionForPrinting = new List<DrawingVisual>();

            // Uses the shared instance's paginator, so each page is laid out at the printable-area
            // size.
            DocumentPaginator paginatorForPrintText = printSupport.GetDocumentPaginator(flowDocument);
            paginatorForPrintText.ComputePageCount();
            isLandscape = false;
        
            // isLandscape ends up holding the value from the last page, or false when there are no
            // pages.
            for (int i = 0; i < paginatorForPrintText.PageCount; i++)
            {
                DocumentPage page = paginatorForPrintText.GetPage(i);
                Visual visual = page.Visual;
                // Each page is always built as a preview visual, whatever isMeantForPreview says.
                displayableVisualCommpressedCollection.Add(GetDrawingVisual(visual, existingOrientation, desiredOrientation, true, out isLandscape, out drawingvisual));
                drawingVisualollectionForPrinting.Add(drawingvisual);
            }

            return displayableVisualCommpressedCollection;

        }

        /// <summary>
        /// Builds the DrawingVisual, Displayable and Printable. The returns value is the 
        /// displayable drawing visual whereas the Printable drawing visual is an output parameter.
        /// </summary>
        /// <param name="bmpImage">Source image to be printed.</param>
        /// <param name="existingOrientation">Orientation to for consideration. Either PageOrientation.Landscape or PageOrientation.Portrait.</param>
        /// <param name="desiredOrientation">Orientation of hte printer selected.</param>
        /// <param name="isMeantForPreview">Flag to indicate whether the visual is meant for preview.</param>
        /// <param name="isLandscape">Flag that indicates whether the desired orientation is landscape.</param>
        /// <param name="drawingVisualForPrint">DrawingVisual to be sent to the printer.</param>
        /// <returns>Returns the DrawingVisual to be displayed on the PrintPreview window.</returns>
        private DrawingVisual GetDrawingVisualCommonFunctionality(BitmapImage bmpImage, PageOrientation existingOrientation, PageOrientation desiredOrientation, bool isMeantForPreview,
                                                      out bool isLandscape, out DrawingVisual drawingVisualForPrint)
        {
            // Builds a page-sized visual with the image scaled to fit and centered. Returns the
            // preview version and passes out the print version.
            isLandscape = false;

            // Check if the orientation is Landscape.
            if (desiredOrientation == System.Printing.PageOrientation.Landscape)
                isLandscape = true;

            // Check if the Orientation is Portrait or Landscape, and set the scaling factors accordingly.
            double visualWidth = bmpImage.Width;
            double visualHeight = bmpImage.Height;

            // Auto-rotates only when no orientation was forced, for example a 800x600 image is
            // treated as landscape.
            if (visualWidth > visualHeight && existingOrientation == PageOrientation.Unknown)
            {
                isLandscape = true;
                desiredOrientation = System.Printing.PageOrientation.Landscape;
            }

            // These two ratios are not used later; the scaling below uses the scaling ratios
            // instead.
            double aspectRatioHeight = visualHeight/visualWidth;
            double aspectRatioWidth = visualWidth/visualHeight;


            // Get the Printer Characteristics.
            double printableAreaWidth = 0.0;
            double printableAreaHeight = 0.0;
            double availablePaperWidth = 0.0;
            double availablePaperHeight = 0.0;
            double nonprintableMarginTop = 0.0;
            double nonprintableMarginLeft = 0.0;
            GetPaperCharacteristics(desiredOrientation, out printableAreaWidth, out printableAreaHeight, out availablePaperWidth, out availablePaperHeight,
                                    out nonprintableMarginTop, out nonprintableMarginLeft);
      
            // Get the scaling factors and rotation factor, by comparing the image size
            // against the Printable area size.
            bool horizontalScaleRequired = false;
            bool verticalScaleRequired = false;
            bool rotationRequired = false;
            GetScalingAndRotationFactors(new System.Windows.Size(visualWidth, visualHeight), new System.Windows.Size(printableAreaWidth, printableAreaHeight), 
                                                            out horizontalScaleRequired, out verticalScaleRequired, out rotationRequired);
            // Scaling is needed as soon as either direction overflows.
            bool isScalingRequired = horizontalScaleRequired ? horizontalScaleRequired : verticalScaleRequired;

            // Get the offset required for centering the Image prior to printing.
            double xOffset = (availablePaperWidth - visualWidth) / 2;
            double yOffset = (availablePaperHeight - visualHeight) / 2;

            // Prepare the ImageBrush that will be printed.
            ImageBrush imageBrushForPrinting = new ImageBrush();

            double scaleFactorX = 0.0;
            double scaleFactorY = 0.0;

            // Note the naming: scalingAspectRatioHeight is width/height and
            // scalingAspectRatioWidth is height/width.
            double scalingAspectRatioHeight = visualWidth / visualHeight;
            double scalingAspectRatioWidth = visualHeight / visualWidth;

            double newImageWidth;
            double newImageHeight;

            if (horizontalScaleRequired && !verticalScaleRequired)
            {
                // Only Horizontal Scaling is required.
                scaleFactorX = printableAreaWidth / visualWidth;

                newImageWidth = visualWidth * scaleFactorX;
                newImageHeight = newImageWidth * scalingAspectRatioWidth;

                scaleFactorY = newImageHeight / visualHeight;

                xOffset = (availablePaperWidth - newImageWidth) / 2;
                yOffset = (availablePaperHeight - newImageHeight) / 2;
                printableAreaHeight = newImageHeight;
                printableAreaWidth = newImageWidth;
            }
            else if (verticalScaleRequired && !horizontalScaleRequired)
            {
                // Only Vertical Scaling is required.
                scaleFactorY = printableAreaHeight / visualHeight;

                newImageHeight = visualHeight * scaleFactorY;
                newImageWidth = newImageHeight * scalingAspectRatioHeight;

                scaleFactorX = newImageWidth / visualWidth;

                xOffset = (availablePaperWidth - newImageWidth) / 2;
                yOffset = (availablePaperHeight - newImageHeight) / 2;
                printableAreaHeight = newImageHeight;
                printableAreaWidth = newImageWidth;

            }
            else if (horizontalScaleRequired && verticalScaleRequired)
            {
                // Both Horizontal and Vertical Scaling is required.
                scaleFactorX = printableAreaWidth / visualWidth;
                newImageWidth = visualWidth * scaleFactorX;
                newImageHeight = newImageWidth * scalingAspectRatioWidth;
                scaleFactorY = newImageHeight / visualHeight;

                GetScalingFactor(visualHeight, printableAreaHeight, ref scaleFactorX, ref scaleFactorY);
                newImageWidth = visualWidth * scaleFactorX;
                newImageHeight = visualHeight * scaleFactorY;
                xOffset = (availablePaperWidth - newImageWidth) / 2;
                yOffset = (availablePaperHeight - newImageHeight) / 2;
                printableAreaHeight = newImageHeight;
                printableAreaWidth = newImageWidth;
            }

            // If no scaling is required, just make sure that we are not dealing with a Portrait layout,
            // achieved using FlowDocument, since we would be printing a FlowDocument using 
            // Visual objects here.
            if (!isScalingRequired)
            {
                printableAreaWidth = visualWidth;
                printableAreaHeight = visualHeight;
            }

            // If required, prepare the TransformGroup to have two children one for scaling 
            // and another for Rotation. For now we only need scaling.
            TransformGroup transformGroup = new TransformGroup();
            if (isScalingRequired)
            {
                // Create a ScaleTransform and add it to the TransformGroup created earlier.
                ScaleTransform scaleTransform = new ScaleTransform(scaleFactorX, scaleFactorY);
                transformGroup.Children.Add(scaleTransform);
            }

            // Create a TransformedBitmap.
            TransformedBitmap transformedBitmap = new TransformedBitmap();
            transformedBitmap.BeginInit();
            transformedBitmap.Source = bmpImage;
            transformedBitmap.Transform = transformGroup;
            transformedBitmap.EndInit();

            // Set the source of the ImageBrush as the TransformedBitmap.
            imageBrushForPrinting.ImageSource = transformedBitmap;
            // With no stretching, the scaled bitmap is drawn centered inside the target rectangle
            // at its own size.
            imageBrushForPrinting.Stretch = System.Windows.Media.Stretch.None;
            imageBrushForPrinting.TileMode = System.Windows.Media.TileMode.None;
            imageBrushForPrinting.AlignmentX = System.Windows.Media.AlignmentX.Center;
            imageBrushForPrinting.AlignmentY = System.Windows.Media.AlignmentY.Center;

            // Build the printable drawing visual using the above ImageBrush.
            drawingVisualForPrint = new DrawingVisual();
            using (DrawingContext drawingContext = drawingVisualForPrint.RenderOpen())
            {
                // The print visual has no paper background; only the image is drawn.
                drawingContext.DrawRectangle(imageBrushForPrinting, null, new Rect(xOffset, yOffset, printableAreaWidth, printableAreaHeight));
            }


            // Build the displayable drawing visual using the Printable drawing visual and the paper size.
            DrawingVisual displayableVisual = new DrawingVisual();
            using (DrawingContext drawingContext = displayableVisual.RenderOpen())
            {
                // The preview adds a paper-sized WhiteSmoke backdrop so the margins show up around
                // the image.
                drawingContext.DrawRectangle(new SolidColorBrush(System.Windows.Media.Colors.WhiteSmoke),null, new Rect(0, 0, availablePaperWidth, availablePaperHeight));
                drawingContext.DrawRectangle(imageBrushForPrinting, null, new Rect(xOffset, yOffset, printableAreaWidth, printableAreaHeight));
            }

            return displayableVisual;

        }

        /// <summary>
        /// Computes whether scaling is required or not by comparing the size of the paper with the control.
        /// </summary>
        /// <param name="controlSize">Size of the control to be printed.</param>
        /// <param name="printableAreaSize">Size of the printable area on the paper.</param>
        /// <param name="horizontalScalingRequired">Indicates whether scaling is required, along the width.</param>
        /// <param name="verticalScalingRequired">Indicates whether scaling is required, along the height.</param>
        /// <param name="rotationRequired">Indicates whether we need to rotate the visual 90 degress.</param>
        internal void GetScalingAndRotationFactors(System.Windows.Size controlSize, System.Windows.Size printableAreaSize,
                                            out bool horizontalScalingRequired, out bool verticalScalingRequired, out bool rotationRequired)
        {
            // This local is not used.
            NativePrintSupport nativePrintSupport = NativePrintSupport.Instance;

            rotationRequired = false;

            // Check if the control width, and/or height are greater than the printable area width and height.
            if (controlSize.Width <= printableAreaSize.Width && controlSize.Height <= printableAreaSize.Height)
            {
                horizontalScalingRequired = false;
                verticalScalingRequired = false;
            }
            else
            {
                if (controlSize.Width > printableAreaSize.Width && controlSize.Height <= printableAreaSize.Height)
                {
                    horizontalScalingRequired = true;
                    verticalScalingRequired = false;
                   
                }
                else if (controlSize.Width <= printableAreaSize.Width && controlSize.Height > printableAreaSize.Height)
                {
                    horizontalScalingRequired = false;
                    verticalScalingRequired = true;
                }
                else
                {
                    // Both Horizontal and Vertical Scaling would be required.
                    horizontalScalingRequired = true;
                    verticalScalingRequired = true;

                }
            }
        }

        /// <summary>
        /// Reduces both scale factors in steps until the scaled height fits the printable area.
        /// </summary>
        /// <param name="controlSizeHeight">Height of the control.</param>
        /// <param name="printableAreaSizeHeight">Height of the printable area.</param>
        /// <param name="scaleFactorX">Scale factor in the X-direction.</param>
        /// <param name="scaleFactorY">Scale factor in the Y-direction.</param>
        private void GetScalingFactor(double controlSizeHeight, double printableAreaSizeHeight, ref double scaleFactorX,  ref double scaleFactorY)
        {
            // Each step lowers both factors by 0.05. The loop never ends if the height can't
            // shrink below the limit, such as a zero height against a zero limit.
            double factor = 0.05;
            // The check uses >=, so a scaled height exactly equal to the limit still shrinks one
            // more step.
            while (scaleFactorY*controlSizeHeight >= printableAreaSizeHeight)
            {
                scaleFactorY -= factor;
                scaleFactorX -= factor;
            }
        }

        /// <summary>
        /// Get the Paper Characteristics, Available print area and the available paper size.
        /// </summary>
        /// <param name="desiredOrientation">Desired orientation of the paper w.r.t device.</param>
        /// <param name="printableAreaWidth">Printable area of the paper in Width.</param>
        /// <param name="printableAreaHeight">Printable area of the paper in Height.</param>
        /// <param name="availablePaperWidth">Available paper size in Width.</param>
        /// <param name="availablePaperHeight">Available paper size in Height.</param>
        /// <param name="nonprintableMarginTop">Non-Printable margin at the top of the paper.</param>
        /// <param name="nonprintableMarginLeft">Non-Printable margin at the left of the paper.</param>
        private void GetPaperCharacteristics(System.Printing.PageOrientation desiredOrientation, out double printableAreaWidth, out double printableAreaHeight,
                                             out double availablePaperWidth, out double availablePaperHeight,
                                                    out double nonprintableMarginTop, out double nonprintableMarginLeft)
        {
            // Get an instance of the NativePrintSupport class.
            NativePrintSupport nativePrintSupport = NativePrintSupport.Instance;

            // Sizes come from the selected media size, and Value throws if the width or height is
            // not set.
            double desktopPaperMediaWidth = nativePrintSupport.SelectedPageMediaSize.Width.Value;
            double desktopPaperMediaHeight = nativePrintSupport.SelectedPageMediaSize.Height.Value;
            double desktopPageImageableAreaWidth = nativePrintSupport.PageImageableArea.OriginWidth;
            double desktopPageImageableAreaHeight = nativePrintSupport.PageImageableArea.OriginHeight;
           
            // Check to see if Landscape has been chosen.
            if (desiredOrientation == System.Printing.PageOrientation.Landscape)
            {
                desktopPaperMediaWidth = nativePrintSupport.SelectedPageMediaSize.Height.Value;
                desktopPaperMediaHeight = nativePrintSupport.SelectedPageMediaSize.Width.Value;
                desktopPageImageableAreaWidth = nativePrintSupport.PageImageableArea.OriginHeight;
                desktopPageImageableAreaHeight = nativePrintSupport.PageImageableArea.OriginWidth;
            }

            // Adjust the width and height for the paper.
            // Nonprintable Area is the equivalent to the PageImageableArea.
            double scaledWidth = desktopPaperMediaWidth - (desktopPageImageableAreaWidth * 2);
            double scaledHeight = desktopPaperMediaHeight - (desktopPageImageableAreaHeight * 2);

            printableAreaWidth = scaledWidth;
            printableAreaHeight = scaledHeight;

            availablePaperWidth = desktopPaperMediaWidth;
            availablePaperHeight = desktopPaperMediaHeight;

            nonprintableMarginTop = desktopPageImageableAreaHeight;
            nonprintableMarginLeft = desktopPageImageableAreaWidth;
        }
        #endregion
    }
}
