/*
 * Draws a fixed closed outline of seven points, whose last point repeats the first, into a
 * System.Drawing bitmap and shows it through a WPF Image. The user changes the view with the
 * mouse. FH2DRendererUtil holds the view distance and offset and maps between world and screen
 * coordinates. Each handler changes those values and then calls UpdateImage to redraw. The
 * handlers share the last and mouse-down positions in screen and world space, so the wheel zooms
 * around the last cursor position, a middle-button drag pans, and a drag in set-view mode zooms to
 * a box.
 */
using ElmeBex.Geometry;
using ElmeBex.Maths;
using ElmeBex.Renderer;
using ElmeBex.UI.Tools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Brushes = System.Drawing.Brushes;
using Image = System.Windows.Controls.Image;
using Pen = System.Drawing.Pen;
using Point = System.Windows.Point;

namespace ElmeBex.UI.Xaml
{
    /// <summary>
    /// Interaction logic for FH2DRenderer.xaml
    /// </summary>
    public partial class FH2DRenderer : UserControl
    {
        //============================================================================
        // PUBLIC INTERFACE
        //============================================================================
        #region PUBLIC INTERFACE

        public FH2DRenderer()
        {
            InitializeComponent();
            // The outline is a six-sided polygon in world units from -5 to 5. Repeating the first
            // point at the end closes it, because UpdateImage joins each point only to the next
            // one.
            this.mPoints = new List<FH2DPoint>();
            this.mPoints.Add(new FH2DPoint(-5, -5));
            this.mPoints.Add(new FH2DPoint(1, -5));
            this.mPoints.Add(new FH2DPoint(1, 2));
            this.mPoints.Add(new FH2DPoint(5, 2));
            this.mPoints.Add(new FH2DPoint(5, 5));
            this.mPoints.Add(new FH2DPoint(-5, 5));
            this.mPoints.Add(new FH2DPoint(-5, -5));

            // The box around all the points spans -5..5 on both axes here. It is handed to the
            // renderer utility before the first redraw.
            this.mScene = new FH2DBoundingBox();
            foreach(FH2DPoint rPt in this.mPoints)
            {
                this.mScene.AddPoint(rPt);
            }

            this.m2DRdrUtil = new FH2DRendererUtil();
            this.m2DRdrUtil.SetSceneBoundingBox(this.mScene);
            
        }
        #endregion
        //============================================================================
        // PRIVATE INTERFACE
        //============================================================================
        #region PRIVATE INTERFACE

        // Points couple that will generate a line
        private List<FH2DPoint> mPoints = null;
        //FH2DBoundingBox containing the points list
        private FH2DBoundingBox mScene = null;
        /// <summary>
        /// Zoom limits in hundredths of the view distance. 40 and 400 keep the distance between 0.4
        /// and 4.0 in both the wheel zoom and the set-view zoom.
        /// </summary>
        private int mMinZoom = 40;
        private int mMaxZoom = 400;
        FH2DRendererUtil m2DRdrUtil = null;

        /// <summary>
        /// Mouse and mode state shared by the handlers below. The last positions are refreshed on
        /// every press, move and release. The mouse-down positions stay fixed during a drag, so
        /// set-view can span its box from them.
        /// </summary>
        private bool mMenuOpened = false;
        private bool mSetViewMode = false;
        private Image mSetViewTmpImage = null;
        private FHRendererNavigationControl mNavigator = null;
        private bool mMouseIsDown = false;
        private bool mPanMode = false;
        private FH2DPoint mLastMouseScreenPos = null;
        private FH2DPoint mLastMouseWorldPos = null;
        private FH2DPoint mMouseDownScreenPos = null;
        private FH2DPoint mMouseDownWorldPos = null;

        /// <summary>
        /// Handle windows loading
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.UpdateImage();
        }

        private void UpdateImage()
        {
            // Before layout the grid has no size, and a Bitmap can't be created with a zero width
            // or height. Nothing is drawn until a later load or size change.
            if (this.mGridContent.ActualWidth == 0 || this.mGridContent.ActualHeight == 0)
                return;

            // A new bitmap the size of the grid is drawn from scratch on each call. The int casts
            // drop any fractional part of the size.
            Bitmap bmp = new Bitmap((int)this.mGridContent.ActualWidth, (int)this.mGridContent.ActualHeight);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Pen lPen = new Pen(Brushes.Red, 8))
            {
                g.FillRectangle(Brushes.White, 0, 0, bmp.Width, bmp.Height);
                // Each point is joined to the next, so n points give n-1 segments, six for the
                // seven points here. Both ends are converted with the current view distance and
                // offset.
                for (int i = 0; i < this.mPoints.Count - 1; i++)
                {
                    FH2DPoint pt1 = this.m2DRdrUtil.WorldToScreen(this.mPoints[i], (int)this.mGridContent.ActualWidth, (int)this.mGridContent.ActualHeight);
                    FH2DPoint pt2 = this.m2DRdrUtil.WorldToScreen(this.mPoints[i + 1], (int)this.mGridContent.ActualWidth, (int)this.mGridContent.ActualHeight);
                    g.DrawLine(lPen, new System.Drawing.PointF((float)pt1.X, (float)pt1.Y), new System.Drawing.PointF((float)pt2.X, (float)pt2.Y));
                }
            }

            // The converter copies the pixels, so the bitmap can go.
            this.mImage.Source = FHBitmapToImageSourceConverter.BitmapToBitmapSource(bmp);
            bmp.Dispose();
        }

        private void UpdateSetViewImage()
        {
            // The overlay is redrawn in full on every move with the button down. It is sized to
            // the temporary image laid over the grid, and only the rectangle outline is drawn on
            // it.
            Bitmap bmp = new Bitmap((int)this.mSetViewTmpImage.ActualWidth, (int)this.mSetViewTmpImage.ActualHeight);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                Pen p = new Pen(Brushes.Blue, 5);
                FH2DBoundingBox rBb = new FH2DBoundingBox();
                // Putting both corners into a bounding box orders them, so a drag up or left still
                // gives a positive width and height. For example, a press at (300,200) with the
                // pointer at (100,50) gives Min (100,50) and a 200x150 rectangle.
                rBb.AddPoint(this.mMouseDownScreenPos);
                rBb.AddPoint(this.mLastMouseScreenPos);
                g.DrawRectangle(p, (int)rBb.Min.X, (int)rBb.Min.Y, (int)(rBb.Max.X - rBb.Min.X), (int)(rBb.Max.Y - rBb.Min.Y));
                p.Dispose();
            }

            this.mSetViewTmpImage.Source = FHBitmapToImageSourceConverter.BitmapToBitmapSource(bmp);
            bmp.Dispose();
        }

        //============================================================================
        // NAVIGATION
        //============================================================================
        #region NAVIGATION menu
        /// <summary>
        /// Button to open/close navigation bar event
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // When opening, the grid height is animated from 0 to 200. Closing swaps the two
            // values, so it runs from 200 to 0.
            int iNewSize = 0;
            int iInitSize = 200;

            // The navigator is built on the first click only, so its two handlers are subscribed
            // once however often the menu is toggled.
            if (this.mNavigator == null)
            {
                this.mNavigator = new FHRendererNavigationControl();
                this.mNavigator.Name = "GridAdvancedSolution";
                this.mNavigator.FitToContent += MNavigator_FitToContent;
                this.mNavigator.SetView += MNavigator_SetView;
                this.RegisterName("GridNavigation", mNavigator);
            }

            if (!this.mMenuOpened)
            {
                // It goes into row 1 of the menu grid and is added before the animation starts, so
                // it is visible while the grid grows.
                Grid.SetRow(mNavigator, 1);
                // Reopened within a closing animation, the navigator is still a child.
                if (!this.GridMenuNavigation.Children.Contains(mNavigator))
                {
                    this.GridMenuNavigation.Children.Add(mNavigator);
                }
                this.mMenuOpened = true;
            }
            else
            {
                iNewSize = 200;
                iInitSize = 0;
                this.mMenuOpened = false;
            }

            DoubleAnimation dA = new DoubleAnimation((double)iNewSize, (double)iInitSize, new Duration(TimeSpan.FromMilliseconds(150)));
            // The storyboard finds the menu grid by its name, and Begin(this) resolves that name
            // within this control.
            Storyboard.SetTargetName(dA, this.GridMenuNavigation.Name);
            Storyboard.SetTargetProperty(dA, new PropertyPath(Grid.HeightProperty));

            Storyboard sB = new Storyboard();
            sB.Children.Add(dA);

            // Removal waits until the closing animation finishes. The flag is read at that moment,
            // so if a click reopens the menu meanwhile, the navigator stays in place.
            dA.Completed += new EventHandler(delegate (Object sender2, EventArgs arg)
            {
                if (!this.mMenuOpened)
                {
                    this.GridMenuNavigation.Children.Remove(mNavigator);
                }
            });

            sB.Begin(this);
        }

        private void MNavigator_SetView()
        {
            // Set-view mode adds an overlay Image as the last child of the content grid.
            // LeaveSetViewMode later removes whatever child is last, so no other child may be
            // added in between.
            this.mSetViewMode = true;
            this.mSetViewTmpImage = new Image();
            this.mGridContent.Children.Add(this.mSetViewTmpImage);
            Bitmap bmp = new Bitmap((int)this.mGridContent.ActualWidth, (int)this.mGridContent.ActualHeight);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.FillRectangle(Brushes.Transparent, 0, 0, (int)this.mGridContent.ActualWidth, (int)this.mGridContent.ActualHeight);
            }
            this.mSetViewTmpImage.Source = FHBitmapToImageSourceConverter.BitmapToBitmapSource(bmp);
            bmp.Dispose();
        }

        private void MNavigator_FitToContent()
        {
            // Clears any pan offset and sets the distance to 1, inside the 0.4..4.0 zoom range,
            // then redraws.
            this.m2DRdrUtil.SetViewOffset(new FH2DPoint(0, 0));
            this.m2DRdrUtil.SetViewDistance(1);
            this.UpdateImage();
        }
        #endregion

        //============================================================================
        // MOUSE
        //============================================================================
        #region MOUSE
        private void Grid_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The cursor is read relative to the image, the same space the move and button
            // handlers use.
            Point rMousePos = e.GetPosition(this.mImage);
            // The distance is worked in hundredths. At distance 1.0, a notch with Delta 120 gives
            // 100 + 12 = 112, so 1.12, and Delta -120 gives 88, so 0.88. The result is then
            // clamped to 40..400.
            int iDistance = (int)(this.m2DRdrUtil.Distance * 100) + (e.Delta / 10);
            if (iDistance < this.mMinZoom)
            {
                iDistance = this.mMinZoom;
            }
            if (iDistance > this.mMaxZoom)
            {
                iDistance = this.mMaxZoom;
            }
            // The offset is cleared first so that WorldToScreen below gives, with no pan, where
            // the world point last under the cursor lands at the new distance. That point comes
            // from mLastMouseWorldPos, set by the move and button handlers. The gap between that
            // spot and the cursor becomes the new offset.
            this.m2DRdrUtil.SetViewOffset(new FH2DPoint(0, 0));
            this.m2DRdrUtil.SetViewDistance(((double)iDistance) / 100.0);
            FH2DPoint rNewMousePos = this.m2DRdrUtil.WorldToScreen(this.mLastMouseWorldPos, (int)mGridContent.ActualWidth, (int)mGridContent.ActualHeight);
            FH2DPoint rOffset = new FH2DPoint(0, 0);
            rOffset.X = rNewMousePos.X - rMousePos.X;
            rOffset.Y = rNewMousePos.Y - rMousePos.Y;
            this.m2DRdrUtil.SetViewOffset(rOffset);
            this.UpdateImage();
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Point mousePos = e.GetPosition(this.mImage);
            // The last and mouse-down positions both start at the press point. The first move
            // measures its pan step and its set-view box from here.
            this.mLastMouseScreenPos = new FH2DPoint(mousePos.X, mousePos.Y);
            this.mLastMouseWorldPos = this.m2DRdrUtil.ScreenToWorld(this.mLastMouseScreenPos, (int)this.mGridContent.ActualWidth, (int)this.mGridContent.ActualHeight);
            this.mMouseDownScreenPos = this.mLastMouseScreenPos;
            this.mMouseDownWorldPos = this.mLastMouseWorldPos;
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                this.mMouseIsDown = true;
                // Capturing the mouse keeps move and release events coming to the grid when the
                // drag leaves it.
                this.mGridContent.CaptureMouse();
                // Only the middle button starts panning. Any other pressed button just marks the
                // drag, which draws the set-view box when that mode is on.
                if(e.ChangedButton == MouseButton.Middle)
                {
                    mPanMode = true;
                }
            }
        }

        private void Grid_MouseMove(Point mousePos)
        {
            FH2DPoint pos = new FH2DPoint(mousePos.X, mousePos.Y);
            FH2DPoint posInWS = this.m2DRdrUtil.ScreenToWorld(pos, (int)this.mGridContent.ActualWidth, (int)this.mGridContent.ActualHeight);

            // The cursor is set again on each move because the mode may have changed since the
            // last one.
            this.UpdateCursor();
            if (this.mMouseIsDown)
            {
                if (this.mPanMode)
                {
                    // Panning adds the reversed screen movement since the previous event to the
                    // offset: moving the mouse 10 px right changes offset X by -10. The last
                    // position is updated at the end of this method, so each step measures only
                    // the latest movement.
                    FH2DPoint rNewOffset = this.m2DRdrUtil.ViewOffset;
                    rNewOffset.X += this.mLastMouseScreenPos.X - pos.X;
                    rNewOffset.Y += this.mLastMouseScreenPos.Y - pos.Y;
                    this.m2DRdrUtil.SetViewOffset(rNewOffset);
                    this.UpdateImage();
                }
                // Pan and set-view are checked separately, so a middle-button drag in set-view
                // mode does both.
                if(this.mSetViewMode){
                    this.UpdateSetViewImage();
                }

            }
            // These are stored even with no button down, so the wheel zoom anchors on the current
            // cursor.
            this.mLastMouseScreenPos = pos;
            this.mLastMouseWorldPos = posInWS;
        }

        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            Grid_MouseMove(e.GetPosition(this.mImage));
        }

        private void LeaveSetViewMode()
        {
            this.mSetViewMode = false;
            // The overlay is the last child, as added by MNavigator_SetView.
            this.mGridContent.Children.RemoveAt(this.mGridContent.Children.Count - 1);
            FH2DBoundingBox rBb = new FH2DBoundingBox();
            rBb.AddPoint(this.mMouseDownScreenPos);
            rBb.AddPoint(this.mLastMouseScreenPos);
            // A click without a drag gives no box, and the view stays as it was.
            if (FHDouble.IsZero(rBb.Width) && FHDouble.IsZero(rBb.Height))
            {
                return;
            }
            double dZoom = 0;
            // The scale follows the longer side of the box. For example, a grid 800 wide and a box
            // 200x100 give 800/200 = 4, which multiplies the current distance within the zoom
            // limits.
            if(FHDouble.IsHigher(rBb.Width, rBb.Height))
            {
                dZoom = this.mGridContent.ActualWidth / rBb.Width;
            }
            else
            {
                dZoom = this.mGridContent.ActualHeight / rBb.Height;
            }
            double dPrevDistance = this.m2DRdrUtil.Distance;
            // The product is clamped to the same 0.4..4.0 range as the wheel. For example,
            // distance 2 with a zoom of 4 gives 8, which is capped to 4.
            double dNewDistance = Math.Min(Math.Max(dPrevDistance * dZoom, this.mMinZoom / 100.0), this.mMaxZoom / 100.0);
            
            // The box corners and centre are converted to world coordinates before the distance
            // changes, because ScreenToWorld depends on the current view.
            FH2DPoint rPtPrevMin = this.m2DRdrUtil.ScreenToWorld(rBb.Min, (int)this.mGridContent.ActualWidth, (int)this.mGridContent.ActualHeight);
            FH2DPoint rPtPrevMax = this.m2DRdrUtil.ScreenToWorld(rBb.Max, (int)this.mGridContent.ActualWidth, (int)this.mGridContent.ActualHeight);
            FH2DPoint rPtMiddle = this.m2DRdrUtil.ScreenToWorld(new FH2DPoint(rBb.Min.X + (rBb.Max.X - rBb.Min.X) / 2, rBb.Min.Y + (rBb.Max.Y - rBb.Min.Y) / 2), (int)this.mGridContent.ActualWidth, (int)this.mGridContent.ActualHeight);
            
            this.m2DRdrUtil.SetViewDistance(dNewDistance);
            // This uses the same anchoring as the wheel handler, so the box centre lands at the
            // centre of the view.
            this.m2DRdrUtil.SetViewOffset(new FH2DPoint(0, 0));
            FH2DPoint rNewMousePos = this.m2DRdrUtil.WorldToScreen(rPtMiddle, (int)mGridContent.ActualWidth, (int)mGridContent.ActualHeight);
            FH2DPoint rOffset = new FH2DPoint(0, 0);
            rOffset.X = rNewMousePos.X - this.mGridContent.ActualWidth / 2;
            rOffset.Y = rNewMousePos.Y - this.mGridContent.ActualHeight / 2;
            this.m2DRdrUtil.SetViewOffset(rOffset);

            this.UpdateImage();
        }

        private void LeaveMouseEvents(Point mousePos)
        {
            // Ending a drag releases the capture taken in Grid_MouseDown. It also records the
            // release point, which is the far corner of the set-view box.
            this.mGridContent.ReleaseMouseCapture();
            this.mLastMouseScreenPos = new FH2DPoint(mousePos.X, mousePos.Y);
            this.mLastMouseWorldPos = this.m2DRdrUtil.ScreenToWorld(this.mLastMouseScreenPos, (int)this.mGridContent.ActualWidth, (int)this.mGridContent.ActualHeight);
            mMouseIsDown = false;
            // Pan takes precedence. A drag that was panning ends only the pan, and set-view mode
            // stays on until a later drag that was not panning ends it.
            if (mPanMode)
            {
                mPanMode = false;
            }
            else if (mSetViewMode)
            {
                this.LeaveSetViewMode();
            }
            this.UpdateCursor();
        }

        private void Grid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Only a release ends the drag.
            if (e.ButtonState == MouseButtonState.Released)
            {
                LeaveMouseEvents(e.GetPosition(this.mImage));
            }
        }

        private void Grid_MouseLeave(object sender, MouseEventArgs e)
        {
            
        }

        //Update the cursor at any mouse move depending on the current mode
        private void UpdateCursor()
        {
            // Pan takes precedence over set-view when both are on.
            if (this.mPanMode)
            {
                Mouse.SetCursor(Cursors.Hand);
            }
            else if (mSetViewMode)
            {
                Mouse.SetCursor(Cursors.Cross);
            }
            else
            {
                Mouse.SetCursor(Cursors.Arrow);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// The bitmap is sized to the grid, so a resize redraws it at the new size.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateImage();
        }
    }
}
