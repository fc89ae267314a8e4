/*
 * Turns a mesh item into a WPF 3D model: its parameters fill the vertex and index lists and the
 * shader references, and Precompute builds a GeometryModel3D once and adds it to the renderer's
 * viewport. Selection and highlighting swap its materials for the shader items' selected,
 * highlighted or plain ones. FindFromObject maps a hit visual back to this item. The
 * material-changing methods do nothing until Precompute has built the geometry.
 */
using ElmeBex.UI.Xaml;
using ElmeBex.Geometry;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace ElmeBex.SceneGraph
{
    public class FHMeshItem : FHItem
    {
        public FHMeshItem() : base()
        {
            TrianglesIndex = new List<int>();
            Vertexs = new List<FH3DPoint>();
            // Each construction repeats both registrations; RegisterItemType ignores names already
            // present, so only the first construction adds them.
            RegisterItemType("polygon", typeof(FHMeshItem));
            RegisterItemType("solid", typeof(FHMeshItem));
            Type type = typeof(FHMeshItem);
            Parameters.Add(new FHItemParam("front_shader", this, type.GetProperty("FrontShader")));
            Parameters.Add(new FHItemParam("back_shader", this, type.GetProperty("BackShader")));
            Parameters.Add(new FHIntListParam("triangles", this, type.GetProperty("TrianglesIndex")));
            Parameters.Add(new FHPoint3DListParam("vertices", this, type.GetProperty("Vertexs")));
        }

        public List<int> TrianglesIndex { get; set; }
        public List<FH3DPoint> Vertexs { get; set; }
        public FHShaderItem FrontShader { get; set; }
        public FHShaderItem BackShader { get; set; }

        private GeometryModel3D mGeometry;
        public ModelVisual3D mModelVisual3D;
        private MaterialGroup mFrontShaderMaterials;

        /// <summary>
        /// Builds only once, and only when both lists are non-empty; later calls, or calls on an
        /// empty mesh, skip straight to the children, which are precomputed after this item in
        /// every case.
        /// </summary>
        public override void Precompute(FH3DRenderer inRdr)
        {
            if (mGeometry == null && Vertexs.Count > 0 && TrianglesIndex.Count > 0)
            {
                mGeometry = new GeometryModel3D();
                mModelVisual3D = new ModelVisual3D();
                mModelVisual3D.Content = mGeometry;
                MeshGeometry3D geometry = new MeshGeometry3D();
                Point3DCollection positions = new Point3DCollection();
                foreach (FH3DPoint p in Vertexs)
                {
                    // Uses FH3DPoint's explicit conversion to Point3D; vertex order is kept, so
                    // triangle indices refer to positions by list position.
                    Point3D p3D = (Point3D)p;
                    positions.Add(p3D);
                }
                Int32Collection triangleIndicies = new Int32Collection();
                // Indices are copied as they are; every three consecutive values form one
                // triangle, e.g. 0,1,2,0,2,3 gives two triangles sharing the edge 0-2.
                foreach (int i in TrianglesIndex)
                {
                    triangleIndicies.Add(i);
                }
                
                geometry.Positions = positions;
                geometry.TriangleIndices = triangleIndicies;
                mGeometry.Geometry = geometry;
                if (FrontShader != null)
                {
                    // The front material is wrapped in a group so Test can stack an emissive layer
                    // over it later.
                    mFrontShaderMaterials = new MaterialGroup();
                    mFrontShaderMaterials.Children.Add(FrontShader.CreateMaterial());
                    mGeometry.Material = mFrontShaderMaterials;
                }
                if (BackShader != null)
                {
                    mGeometry.BackMaterial = BackShader.CreateBackMaterial();
                }
                inRdr.mViewport3D.Children.Add(mModelVisual3D);
            }
            base.Precompute(inRdr);
        }

        public override void SetSelected(bool value)
        {
            base.SetSelected(value);
            // Without the geometry built by Precompute there is nothing to recolour; without a
            // FrontShader the front stays without material.
            if (mGeometry == null)
            {
                return;
            }
            // Either branch replaces the material group built by Precompute with one shader
            // material; the back changes only when a BackShader exists.
            if (value)
            {
                mGeometry.Material = FrontShader?.mSelectedMaterial;
                if (BackShader != null)
                {
                    mGeometry.BackMaterial = BackShader.mSelectedMaterial;
                }
            } else
            {
                mGeometry.Material = FrontShader?.mMaterial;
                if (BackShader != null)
                {
                    mGeometry.BackMaterial = BackShader.mMaterial;
                }
            }
        }

        
        public override void SetHilighted(bool value)
        {
            if (mGeometry == null)
            {
                return;
            }
            // Turning highlighting off restores the plain materials even while the item is
            // selected, so the selected look is gone until SetSelected runs again.
            if (value)
            {
                mGeometry.Material = FrontShader?.mHilightedMaterial;
                if (BackShader != null)
                {
                    mGeometry.BackMaterial = BackShader.mHilightedMaterial;
                }
            }
            else
            {
                mGeometry.Material = FrontShader?.mMaterial;
                if (BackShader != null)
                {
                    mGeometry.BackMaterial = BackShader.mMaterial;
                }
            }
        }

        public override object FindFromObject(DependencyObject inObject)
        {
            // Matches when the visual's content has the same hash code as this mesh's geometry;
            // otherwise, or when no geometry was built, the children are searched.
            if (mGeometry != null && inObject is ModelVisual3D && (inObject as ModelVisual3D).Content.GetHashCode() == mGeometry.GetHashCode())
            {
                return this;
            }
            return base.FindFromObject(inObject);
        }

        /// <summary>
        /// Does nothing before Precompute has built a front material group.
        /// </summary>
        public void Test()
        {
            if (mFrontShaderMaterials != null)
            {
                // Toggles between two material states: the front material alone, or with an
                // emissive layer on top.
                if (mFrontShaderMaterials.Children.Count == 2)
                {
                    // Removing the layer does not reassign mGeometry.Material, so the change shows
                    // only while the group is still the geometry's material.
                    mFrontShaderMaterials.Children.RemoveAt(1);
                } else
                {
                    Color sc = new Color();
                    sc.ScA = 1.0f;
                    sc.ScB = 255.0f;
                    sc.ScR = sc.ScG = 0f;
                    SolidColorBrush scb = new SolidColorBrush(sc);
                    EmissiveMaterial specularMaterial = new EmissiveMaterial(scb);
                    mFrontShaderMaterials.Children.Add(specularMaterial);
                    // Reassigning puts the group back on the geometry after SetSelected or
                    // SetHilighted replaced it.
                    mGeometry.Material = mFrontShaderMaterials;
                }
            }
        }
    }
}
