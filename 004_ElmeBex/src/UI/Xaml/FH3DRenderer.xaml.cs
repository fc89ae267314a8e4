/*
 * Hosts a WPF Viewport3D inside the control's border and drives it through a perspective camera
 * wrapper. Initialise lets the root item build its geometry into this renderer, then measures the
 * scene from every mesh position, adds two point lights and centres the camera. Each mouse move
 * picks a camera mode from the held button: the left button orbits around the 3D point hit at the
 * press, the right turns the view around the camera, and the middle pans. Moves also highlight the
 * items under the cursor, and a release reports the first of them through ItemSelected.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using ElmeBex.SceneGraph;
using ElmeBex.Geometry;
using ElmeBex.Renderer;

namespace ElmeBex.UI.Xaml
{
    /// <summary>
    /// Logique d'interaction pour FH3DRenderer.xaml
    /// </summary>
    public partial class FH3DRenderer : UserControl
    {
        //====================================================================
        // INITIALISATION
        //====================================================================
        #region INITIALISATION
        public FH3DRenderer()
        {
            this.InitializeComponent();
            this.m3DBoundingBox = new FH3DBoundingBox();

            mCameraMode = FHPerspectiveCamera.eCameraMode.kNothing;

            // Defines the camera used to view the 3D object. In order to view the 3D object,
            // the camera must be positioned and pointed such that the object is within view 
            // when rendered into the Viewport3D.
            mViewport3D = new Viewport3D();
            mCamera = new FHPerspectiveCamera();
            // The viewport uses the WPF camera held by the wrapper, so moving the wrapper moves
            // the view.
            mViewport3D.Camera = mCamera.mCamera;
            this.mBorder.Child = mViewport3D;
        }
        /// <summary>
        /// Scales the wheel step. With the default 1, each notch moves the camera a tenth of its
        /// distance times Delta/100, and a value of 2 doubles that.
        /// </summary>
        public double MouseWheelSpeed = 1;

        FHPerspectiveCamera mCamera;
        FHPerspectiveCamera.eCameraMode mCameraMode;
        public Viewport3D mViewport3D;
        /// <summary>
        /// The 3D point under the cursor at the last press is the pivot for orbit and pan. The 2D
        /// point starts at the press and moves on after each camera step.
        /// </summary>
        FH3DPoint mMouseDown3DPoint;
        FH2DPoint mMouseDown2DPoint;
        FH3DBoundingBox m3DBoundingBox;
        FHItem mRootItem;
        eSelectionMode mSelectionMode;
        /// <summary>
        /// Items highlighted by the last move. They are unhighlighted before the next hit test and
        /// used as the selection on mouse up.
        /// </summary>
        List<FHItem> mHilightedItems;
#endregion
    //====================================================================
    // FUNCTIONS
    //====================================================================
    #region FUNCTIONS
    /// <summary>
    /// Defines the renderer to display 'item'
    /// </summary>
    public void Initialise (FHItem inRootItem)
        {
            this.mRootItem = inRootItem;
            // Precompute 3D geometries.
            inRootItem.Precompute(this);
            
            // Compute the scene bounding box.
            foreach(Visual3D rVis in this.mViewport3D.Children)
            {
                // Only mesh geometry in a ModelVisual3D holding a GeometryModel3D is counted.
                // Other visuals and models add nothing to the box.
                if(rVis is ModelVisual3D)
                {
                    Model3D rModel = (rVis as ModelVisual3D).Content;
                    if(rModel != null && rModel is GeometryModel3D)
                    {
                        GeometryModel3D rModel3D = (rModel as GeometryModel3D);
                        if(rModel3D.Geometry is MeshGeometry3D)
                        {
                            foreach(Point3D rPt in (rModel3D.Geometry as MeshGeometry3D).Positions)
                            {
                                this.m3DBoundingBox.AddPoint(rPt);
                            }
                        }

                    }
                }
            }

            // Define lights.
            ModelVisual3D rVisual3D = new ModelVisual3D();
            PointLight light = new PointLight(Colors.White, new Point3D(10, 10, 10));
            rVisual3D.Content = light;
            this.mViewport3D.Children.Add(rVisual3D);
            rVisual3D = new ModelVisual3D();
            light = new PointLight(Colors.White, new Point3D(-10, 10, -10));
            rVisual3D.Content = light;
            this.mViewport3D.Children.Add(rVisual3D);

            this.mCamera.CenterOn(this.m3DBoundingBox);

            // Selection starts on surfaces, so hover highlighting is active once the scene is
            // loaded.
            this.mSelectionMode = eSelectionMode.kSurfaces;
        }

        public void SetSelectionMode(eSelectionMode inMode)
        {
            this.mSelectionMode = inMode;
        }

        public delegate void ItemSelectedEventHandler(FHItem inItem);
        public event ItemSelectedEventHandler ItemSelected;

        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The press records the 2D position and the 3D point hit there. Over empty space, the
            // 3D point is the miss result of Get3DPointFromMouse.
            Point mousePos = e.GetPosition((UIElement)sender);
            this.mMouseDown3DPoint = Get3DPointFromMouse(mousePos);
            this.mMouseDown2DPoint = mousePos;
        }

        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
            // Define camera mode with mouse.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                mCameraMode = FHPerspectiveCamera.eCameraMode.kPosition;
            }
            else if (e.RightButton == MouseButtonState.Pressed)
            {
                mCameraMode = FHPerspectiveCamera.eCameraMode.kTarget;
            }
            else if (e.MiddleButton == MouseButtonState.Pressed)
            {
                mCameraMode = FHPerspectiveCamera.eCameraMode.kPan;
            }
            else
            {
                mCameraMode = FHPerspectiveCamera.eCameraMode.kNothing;
            }

            // Move camera with mouse.
            if (mCameraMode == FHPerspectiveCamera.eCameraMode.kPosition && this.mMouseDown3DPoint != null)
            {
                Point newMousePos = e.GetPosition(mViewport3D);
                Vector vect = newMousePos - this.mMouseDown2DPoint;
                this.mCamera.TurnAroundTarget(5.0 * vect.X, 5.0 * vect.Y, this.mMouseDown3DPoint);
                this.mMouseDown2DPoint = newMousePos;
            }
            else if (mCameraMode == FHPerspectiveCamera.eCameraMode.kTarget)
            {
                Point newMousePos = e.GetPosition(mViewport3D);
                Vector vect = newMousePos - this.mMouseDown2DPoint;
                // Turning around the camera position negates the horizontal movement but not the
                // vertical, at one unit per pixel.
                this.mCamera.TurnAroundPosition(-vect.X, vect.Y);
                this.mMouseDown2DPoint = newMousePos;
            }
            else if (mCameraMode == FHPerspectiveCamera.eCameraMode.kPan)
            {
                Point rNewMousePos = e.GetPosition(mViewport3D);
                Vector vect = rNewMousePos - this.mMouseDown2DPoint;
                // Pan uses the raw pixel movement together with the press point.
                this.mCamera.Pan(vect.X, vect.Y, this.mMouseDown3DPoint);
                this.mMouseDown2DPoint = rNewMousePos;
            }

            // Hilight items under cursor.
            if(this.mSelectionMode != eSelectionMode.kNoMode)
            {
                if (mHilightedItems == null)
                {
                    mHilightedItems = new List<FHItem>();
                }

                Point mousePos = e.GetPosition(mViewport3D);
                // Clearing first makes the list hold only this move's hits. The callback returns
                // Continue, so every visual under the cursor is collected, not just the first.
                this.hitResultsList.Clear();
                VisualTreeHelper.HitTest(mViewport3D, null, new HitTestResultCallback(MyHitTestResult), new PointHitTestParameters(mousePos));
                
                // First, unhilight previous items.
                foreach (FHItem item in mHilightedItems)
                {
                    this.mRootItem.HilightItem(item, false);
                }
                this.mHilightedItems = new List<FHItem>();
                
                // Hilight new items.
                foreach (DependencyObject viewport3DVisual in this.hitResultsList)
                {
                    // Hits the root item can't map to an FHItem are skipped. The list keeps
                    // hit-test order, which decides what mouse up selects.
                    object rItem = this.mRootItem.FindFromObject(viewport3DVisual);
                    if (rItem is FHItem)
                    {
                        FHItem rFhItem = rItem as FHItem;
                        this.mRootItem.HilightItem(rFhItem, true);
                        this.mHilightedItems.Add(rFhItem);
                    }
                }
            }


        }

        List<DependencyObject> hitResultsList = new List<DependencyObject>();

        private HitTestResultBehavior MyHitTestResult(HitTestResult result)
        {
            this.hitResultsList.Add(result.VisualHit);
            return HitTestResultBehavior.Continue;
        }


        private void Test(FHItem item)
        {
            // Walks the item tree depth first and calls Test on each mesh item that is not also a
            // shader item.
            if (!(item is FHShaderItem) && item is FHMeshItem)
            {
                (item as FHMeshItem).Test();
            }

            foreach (FHItem child in item.Childs)
            {
                Test(child);
            }
        }

        private void UserControl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The item selected is the first one that UserControl_MouseMove hilighted under the cursor.
            if (this.mSelectionMode != eSelectionMode.kNoMode && mHilightedItems != null && mHilightedItems.Count > 0 && ItemSelected != null)
            {
                ItemSelected(mHilightedItems[0]);
            }
        }

        private void UserControl_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            FH3DPoint rPoint3D = this.Get3DPointFromMouse(e.GetPosition(mViewport3D));
            // When the hit point comes back at the origin, the zoom pivots on Position + Target
            // instead.
            if(rPoint3D.mX == 0 && rPoint3D.mY == 0 && rPoint3D.mZ == 0)
            {
                rPoint3D = this.mCamera.Position + this.mCamera.Target;
            }
            // The camera stays on the line from the pivot through its position, and only its
            // distance to the pivot changes. With MouseWheelSpeed 1, a distance of 50 and Delta
            // 120: inc = 50/10 = 5 and dValue = 1.2, so the new distance is 50 - 6 = 44, closer. A
            // negative Delta moves the camera away by the same amount.
            FH3DVector rDir = this.mCamera.Position - rPoint3D;
            double dDistanceCameraToPt = rDir.Lenght;
            rDir.Normalize();
            double dValue = System.Math.Abs(e.Delta) / 100.0;
            double unsign = e.Delta < 0 ? 1 : -1;
            double inc = dDistanceCameraToPt / ((1.0 / (this.MouseWheelSpeed)) * 10.0);
            rDir *= dDistanceCameraToPt + inc * dValue * unsign;
            this.mCamera.Position = rPoint3D + rDir;
        }

        private FH3DPoint Get3DPointFromMouse(Point inMousePt)
        {
            HitTestResult rHit = VisualTreeHelper.HitTest(mViewport3D, inMousePt);
            if(rHit != null && rHit is RayHitTestResult)
            {
                return (rHit as RayHitTestResult).PointHit;
            }
            return new FH3DPoint();
        }
        #endregion
        #region EVENTS
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The camera wrapper receives the viewport's size on each resize.
            this.mCamera.Height = this.mViewport3D.ActualHeight;
            this.mCamera.Width = this.mViewport3D.ActualWidth;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded reuses the size handler, which ignores its arguments, so the camera gets a
            // size before the first resize event.
            UserControl_SizeChanged(null, null);
        }
        #endregion

        #region ENUMS
        /// <summary>
        /// The handlers here only test for kNoMode, which turns off hover highlighting and
        /// selection.
        /// </summary>
        public enum eSelectionMode
        {
            kNoMode = 0,
            kSurfaces = 1,
            kMesh = 2
        }
        #endregion
    }
}
