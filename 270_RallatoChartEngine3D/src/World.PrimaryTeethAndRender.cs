/*
 * Builds the meshes for twenty teeth numbered 33 to 52 and draws frames of the 3D chart. Two
 * loaders fill m_primarytoothlist with one group per tooth, each holding a crown then a root.
 * LoadPrimaryTeeth reads one .x file per part, while LoadPrimaryTeethMMF takes meshes already held
 * in newCrowns and newRoots; both pick the placement array from m_currentLevel. FillPNT writes a
 * four-vertex square into a caller's array. FullRender is the outer drawing entry: it is gated by
 * the active, ready and deviceLost fields and hands off to Render3DEnvironment, while Render
 * clears the device and passes either rotation settings or the bounds extent to theView.
 */
using System;
using System.Windows.Forms;

namespace Rallato.Chart.Engine3D
{
    //thread
    using System.Threading;

    //drawings
    using System.Drawing.Imaging;

    using Microsoft.DirectX.Direct3D;
    using Microsoft.DirectX;

    public partial class World
    {
        /// <summary>
        /// Appends twenty groups, one for each tooth number 33 through 52. Each group holds a crown
        /// mesh then a root mesh, loaded from files named after the tooth number: tooth 40 reads
        /// "40crown.x" and "40root.x". The placement element is taken at index number minus 33, so
        /// tooth 40 uses slot 7. Groups are addressed by fixed indices 0 to 19 right after each
        /// Add, so the list must be empty on entry. Any earlier entries would make those indices
        /// point at older groups.
        /// </summary>
        private void LoadPrimaryTeeth()    // Initialize teeth meshes
        {
            // Only ArchView and ThreeDView are handled. For any other level the method adds
            // nothing and leaves the list as it was.
            if (m_currentLevel == ELevel.ArchView)
            {
                // Each group is created with the device and the value 2, then receives exactly two
                // objects. In every group built here the crown is added before the root.
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                // Crown and root of a group get the same tooth number and the same placement
                // element, so both parts take their placement from one shared source.
                m_primarytoothlist[0].Add(new MeshObject(33, "33crown.x", device, ArchPrimarys[0]));
                // The root object differs from the crown above only in the file it loads.
                m_primarytoothlist[0].Add(new MeshObject(33, "33root.x", device, ArchPrimarys[0]));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[1].Add(new MeshObject(34, "34crown.x", device, ArchPrimarys[1]));
                m_primarytoothlist[1].Add(new MeshObject(34, "34root.x", device, ArchPrimarys[1]));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[2].Add(new MeshObject(35, "35crown.x", device, ArchPrimarys[2]));
                m_primarytoothlist[2].Add(new MeshObject(35, "35root.x", device, ArchPrimarys[2]));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[3].Add(new MeshObject(36, "36crown.x", device, ArchPrimarys[3]));
                m_primarytoothlist[3].Add(new MeshObject(36, "36root.x", device, ArchPrimarys[3]));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[4].Add(new MeshObject(37, "37crown.x", device, ArchPrimarys[4]));
                m_primarytoothlist[4].Add(new MeshObject(37, "37root.x", device, ArchPrimarys[4]));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[5].Add(new MeshObject(38, "38crown.x", device, ArchPrimarys[5]));
                m_primarytoothlist[5].Add(new MeshObject(38, "38root.x", device, ArchPrimarys[5]));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[6].Add(new MeshObject(39, "39crown.x", device, ArchPrimarys[6]));
                m_primarytoothlist[6].Add(new MeshObject(39, "39root.x", device, ArchPrimarys[6]));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[7].Add(new MeshObject(40, "40crown.x", device, ArchPrimarys[7]));
                m_primarytoothlist[7].Add(new MeshObject(40, "40root.x", device, ArchPrimarys[7]));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[8].Add(new MeshObject(41, "41crown.x", device, ArchPrimarys[8]));
                m_primarytoothlist[8].Add(new MeshObject(41, "41root.x", device, ArchPrimarys[8]));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[9].Add(new MeshObject(42, "42crown.x", device, ArchPrimarys[9]));
                m_primarytoothlist[9].Add(new MeshObject(42, "42root.x", device, ArchPrimarys[9]));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[10].Add(new MeshObject(43, "43crown.x", device, ArchPrimarys[10]));
                m_primarytoothlist[10].Add(new MeshObject(43, "43root.x", device, ArchPrimarys[10]));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[11].Add(new MeshObject(44, "44crown.x", device, ArchPrimarys[11]));
                m_primarytoothlist[11].Add(new MeshObject(44, "44root.x", device, ArchPrimarys[11]));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[12].Add(new MeshObject(45, "45crown.x", device, ArchPrimarys[12]));
                m_primarytoothlist[12].Add(new MeshObject(45, "45root.x", device, ArchPrimarys[12]));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[13].Add(new MeshObject(46, "46crown.x", device, ArchPrimarys[13]));
                m_primarytoothlist[13].Add(new MeshObject(46, "46root.x", device, ArchPrimarys[13]));            
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[14].Add(new MeshObject(47, "47crown.x", device, ArchPrimarys[14]));
                m_primarytoothlist[14].Add(new MeshObject(47, "47root.x", device, ArchPrimarys[14]));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[15].Add(new MeshObject(48, "48crown.x", device, ArchPrimarys[15]));
                m_primarytoothlist[15].Add(new MeshObject(48, "48root.x", device, ArchPrimarys[15]));

                // Groups 16 to 19 continue the same pattern. The placement source must hold at
                // least twenty entries, or indexing slots 16 to 19 throws an out-of-range
                // exception.
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[16].Add(new MeshObject(49, "49crown.x", device, ArchPrimarys[16]));
                m_primarytoothlist[16].Add(new MeshObject(49, "49root.x", device, ArchPrimarys[16]));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[17].Add(new MeshObject(50, "50crown.x", device, ArchPrimarys[17]));
                m_primarytoothlist[17].Add(new MeshObject(50, "50root.x", device, ArchPrimarys[17]));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[18].Add(new MeshObject(51, "51crown.x", device, ArchPrimarys[18]));
                m_primarytoothlist[18].Add(new MeshObject(51, "51root.x", device, ArchPrimarys[18]));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[19].Add(new MeshObject(52, "52crown.x", device, ArchPrimarys[19]));
                m_primarytoothlist[19].Add(new MeshObject(52, "52root.x", device, ArchPrimarys[19]));
            }
            else if (m_currentLevel == ELevel.ThreeDView)
            {
                // Same twenty teeth, file names and group order as the arch branch. Only the
                // placement source changes to ThreeDPrimarys, and the meshes are read from the
                // files again.
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[0].Add(new MeshObject(33, "33crown.x", device, ThreeDPrimarys[0]));
                m_primarytoothlist[0].Add(new MeshObject(33, "33root.x", device, ThreeDPrimarys[0]));
                
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[1].Add(new MeshObject(34, "34crown.x", device, ThreeDPrimarys[1]));
                m_primarytoothlist[1].Add(new MeshObject(34, "34root.x", device, ThreeDPrimarys[1]));
              
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[2].Add(new MeshObject(35, "35crown.x", device, ThreeDPrimarys[2]));
                m_primarytoothlist[2].Add(new MeshObject(35, "35root.x", device, ThreeDPrimarys[2]));
               
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[3].Add(new MeshObject(36, "36crown.x", device, ThreeDPrimarys[3]));
                m_primarytoothlist[3].Add(new MeshObject(36, "36root.x", device, ThreeDPrimarys[3]));
              
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[4].Add(new MeshObject(37, "37crown.x", device, ThreeDPrimarys[4]));
                m_primarytoothlist[4].Add(new MeshObject(37, "37root.x", device, ThreeDPrimarys[4]));
                
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[5].Add(new MeshObject(38, "38crown.x", device, ThreeDPrimarys[5]));
                m_primarytoothlist[5].Add(new MeshObject(38, "38root.x", device, ThreeDPrimarys[5]));
                
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[6].Add(new MeshObject(39, "39crown.x", device, ThreeDPrimarys[6]));
                m_primarytoothlist[6].Add(new MeshObject(39, "39root.x", device, ThreeDPrimarys[6]));
               
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[7].Add(new MeshObject(40, "40crown.x", device, ThreeDPrimarys[7]));
                m_primarytoothlist[7].Add(new MeshObject(40, "40root.x", device, ThreeDPrimarys[7]));
                
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[8].Add(new MeshObject(41, "41crown.x", device, ThreeDPrimarys[8]));
                m_primarytoothlist[8].Add(new MeshObject(41, "41root.x", device, ThreeDPrimarys[8]));
               
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[9].Add(new MeshObject(42, "42crown.x", device, ThreeDPrimarys[9]));
                m_primarytoothlist[9].Add(new MeshObject(42, "42root.x", device, ThreeDPrimarys[9]));
             
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[10].Add(new MeshObject(43, "43crown.x", device, ThreeDPrimarys[10]));
                m_primarytoothlist[10].Add(new MeshObject(43, "43root.x", device, ThreeDPrimarys[10]));
          
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[11].Add(new MeshObject(44, "44crown.x", device, ThreeDPrimarys[11]));
                m_primarytoothlist[11].Add(new MeshObject(44, "44root.x", device, ThreeDPrimarys[11]));
                
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[12].Add(new MeshObject(45, "45crown.x", device, ThreeDPrimarys[12]));
                m_primarytoothlist[12].Add(new MeshObject(45, "45root.x", device, ThreeDPrimarys[12]));
                
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[13].Add(new MeshObject(46, "46crown.x", device, ThreeDPrimarys[13]));
                m_primarytoothlist[13].Add(new MeshObject(46, "46root.x", device, ThreeDPrimarys[13]));
                
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[14].Add(new MeshObject(47, "47crown.x", device, ThreeDPrimarys[14]));
                m_primarytoothlist[14].Add(new MeshObject(47, "47root.x", device, ThreeDPrimarys[14]));
                
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[15].Add(new MeshObject(48, "48crown.x", device, ThreeDPrimarys[15]));
                m_primarytoothlist[15].Add(new MeshObject(48, "48root.x", device, ThreeDPrimarys[15]));

                // As in the arch branch, ThreeDPrimarys must reach index 19 for these last four
                // groups.
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[16].Add(new MeshObject(49, "49crown.x", device, ThreeDPrimarys[16]));
                m_primarytoothlist[16].Add(new MeshObject(49, "49root.x", device, ThreeDPrimarys[16]));
               
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[17].Add(new MeshObject(50, "50crown.x", device, ThreeDPrimarys[17]));
                m_primarytoothlist[17].Add(new MeshObject(50, "50root.x", device, ThreeDPrimarys[17]));
                
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[18].Add(new MeshObject(51, "51crown.x", device, ThreeDPrimarys[18]));
                m_primarytoothlist[18].Add(new MeshObject(51, "51root.x", device, ThreeDPrimarys[18]));
               
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[19].Add(new MeshObject(52, "52crown.x", device, ThreeDPrimarys[19]));
                m_primarytoothlist[19].Add(new MeshObject(52, "52root.x", device, ThreeDPrimarys[19]));
            }
        }
        /// <summary>
        /// Builds the same twenty crown-and-root groups as LoadPrimaryTeeth, but takes meshes
        /// already held in newCrowns and newRoots instead of reading one file per part. Tooth 33
        /// reads slot NUM_PERM_TEETH. Teeth 34 to 52 read slot number minus one: tooth 40 reads
        /// newCrowns[39] and newRoots[39]. The same empty-list precondition applies, because groups
        /// are addressed by fixed indices.
        /// </summary>
        private void LoadPrimaryTeethMMF()    // Initialize teeth meshes of MultiMesh File
        {
            // As in the file loader, any level other than ArchView or ThreeDView leaves the list
            // untouched.
            if (m_currentLevel == ELevel.ArchView)
            {
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                // The 'as' cast yields null instead of throwing when the slot holds something
                // other than a Mesh, so a wrong or empty slot reaches the MeshObject constructor
                // as a null mesh.
                m_primarytoothlist[0].Add(new MeshObject(33, device, ArchPrimarys[0], newCrowns[NUM_PERM_TEETH] as Microsoft.DirectX.Direct3D.Mesh));
                // Crown and root of one tooth are read from the same index in the two parallel
                // arrays, so the arrays must stay aligned slot for slot.
                m_primarytoothlist[0].Add(new MeshObject(33, device, ArchPrimarys[0], newRoots[NUM_PERM_TEETH] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                // From here on the slot is the tooth number minus one: 34 maps to 33 and 35 to 34,
                // up to 52 mapping to 51. Both arrays therefore need at least 52 entries.
                m_primarytoothlist[1].Add(new MeshObject(34, device, ArchPrimarys[1], newCrowns[33] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[1].Add(new MeshObject(34, device, ArchPrimarys[1], newRoots[33] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[2].Add(new MeshObject(35, device, ArchPrimarys[2], newCrowns[34] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[2].Add(new MeshObject(35, device, ArchPrimarys[2], newRoots[34] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[3].Add(new MeshObject(36, device, ArchPrimarys[3], newCrowns[35] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[3].Add(new MeshObject(36, device, ArchPrimarys[3], newRoots[35] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[4].Add(new MeshObject(37, device, ArchPrimarys[4], newCrowns[36] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[4].Add(new MeshObject(37, device, ArchPrimarys[4], newRoots[36] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[5].Add(new MeshObject(38, device, ArchPrimarys[5], newCrowns[37] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[5].Add(new MeshObject(38, device, ArchPrimarys[5], newRoots[37] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[6].Add(new MeshObject(39, device, ArchPrimarys[6], newCrowns[38] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[6].Add(new MeshObject(39, device, ArchPrimarys[6], newRoots[38] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[7].Add(new MeshObject(40, device, ArchPrimarys[7], newCrowns[39] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[7].Add(new MeshObject(40, device, ArchPrimarys[7], newRoots[39] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[8].Add(new MeshObject(41, device, ArchPrimarys[8], newCrowns[40] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[8].Add(new MeshObject(41, device, ArchPrimarys[8], newRoots[40] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[9].Add(new MeshObject(42, device, ArchPrimarys[9], newCrowns[41] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[9].Add(new MeshObject(42, device, ArchPrimarys[9], newRoots[41] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[10].Add(new MeshObject(43, device, ArchPrimarys[10], newCrowns[42] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[10].Add(new MeshObject(43, device, ArchPrimarys[10], newRoots[42] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[11].Add(new MeshObject(44, device, ArchPrimarys[11], newCrowns[43] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[11].Add(new MeshObject(44, device, ArchPrimarys[11], newRoots[43] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[12].Add(new MeshObject(45, device, ArchPrimarys[12], newCrowns[44] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[12].Add(new MeshObject(45, device, ArchPrimarys[12], newRoots[44] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[13].Add(new MeshObject(46, device, ArchPrimarys[13], newCrowns[45] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[13].Add(new MeshObject(46, device, ArchPrimarys[13], newRoots[45] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[14].Add(new MeshObject(47, device, ArchPrimarys[14], newCrowns[46] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[14].Add(new MeshObject(47, device, ArchPrimarys[14], newRoots[46] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[15].Add(new MeshObject(48, device, ArchPrimarys[15], newCrowns[47] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[15].Add(new MeshObject(48, device, ArchPrimarys[15], newRoots[47] as Microsoft.DirectX.Direct3D.Mesh));

                // The last four groups read slots 48 to 51, the highest indices this method
                // touches.
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[16].Add(new MeshObject(49, device, ArchPrimarys[16], newCrowns[48] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[16].Add(new MeshObject(49, device, ArchPrimarys[16], newRoots[48] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[17].Add(new MeshObject(50, device, ArchPrimarys[17], newCrowns[49] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[17].Add(new MeshObject(50, device, ArchPrimarys[17], newRoots[49] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[18].Add(new MeshObject(51, device, ArchPrimarys[18], newCrowns[50] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[18].Add(new MeshObject(51, device, ArchPrimarys[18], newRoots[50] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[19].Add(new MeshObject(52, device, ArchPrimarys[19], newCrowns[51] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[19].Add(new MeshObject(52, device, ArchPrimarys[19], newRoots[51] as Microsoft.DirectX.Direct3D.Mesh));
            }
            else if (m_currentLevel == ELevel.ThreeDView)
            {
                // The ThreeDView branch reads exactly the same mesh slots as the ArchView branch.
                // Only the placement comes from ThreeDPrimarys instead.
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                // Tooth 33 again uses slot NUM_PERM_TEETH rather than the number-minus-one rule
                // used for the others.
                m_primarytoothlist[0].Add(new MeshObject(33, device, ThreeDPrimarys[0], newCrowns[NUM_PERM_TEETH] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[0].Add(new MeshObject(33, device, ThreeDPrimarys[0], newRoots[NUM_PERM_TEETH] as Microsoft.DirectX.Direct3D.Mesh));
              
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[1].Add(new MeshObject(34, device, ThreeDPrimarys[1], newCrowns[33] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[1].Add(new MeshObject(34, device, ThreeDPrimarys[1], newRoots[33] as Microsoft.DirectX.Direct3D.Mesh));
                
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[2].Add(new MeshObject(35, device, ThreeDPrimarys[2], newCrowns[34] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[2].Add(new MeshObject(35, device, ThreeDPrimarys[2], newRoots[34] as Microsoft.DirectX.Direct3D.Mesh));
                
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[3].Add(new MeshObject(36, device, ThreeDPrimarys[3], newCrowns[35] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[3].Add(new MeshObject(36, device, ThreeDPrimarys[3], newRoots[35] as Microsoft.DirectX.Direct3D.Mesh));
                
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[4].Add(new MeshObject(37, device, ThreeDPrimarys[4], newCrowns[36] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[4].Add(new MeshObject(37, device, ThreeDPrimarys[4], newRoots[36] as Microsoft.DirectX.Direct3D.Mesh));
                
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[5].Add(new MeshObject(38, device, ThreeDPrimarys[5], newCrowns[37] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[5].Add(new MeshObject(38, device, ThreeDPrimarys[5], newRoots[37] as Microsoft.DirectX.Direct3D.Mesh));
               
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[6].Add(new MeshObject(39, device, ThreeDPrimarys[6], newCrowns[38] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[6].Add(new MeshObject(39, device, ThreeDPrimarys[6], newRoots[38] as Microsoft.DirectX.Direct3D.Mesh));
              
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[7].Add(new MeshObject(40, device, ThreeDPrimarys[7], newCrowns[39] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[7].Add(new MeshObject(40, device, ThreeDPrimarys[7], newRoots[39] as Microsoft.DirectX.Direct3D.Mesh));
                
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[8].Add(new MeshObject(41, device, ThreeDPrimarys[8], newCrowns[40] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[8].Add(new MeshObject(41, device, ThreeDPrimarys[8], newRoots[40] as Microsoft.DirectX.Direct3D.Mesh));
               
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[9].Add(new MeshObject(42, device, ThreeDPrimarys[9], newCrowns[41] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[9].Add(new MeshObject(42, device, ThreeDPrimarys[9], newRoots[41] as Microsoft.DirectX.Direct3D.Mesh));
                
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[10].Add(new MeshObject(43, device, ThreeDPrimarys[10], newCrowns[42] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[10].Add(new MeshObject(43, device, ThreeDPrimarys[10], newRoots[42] as Microsoft.DirectX.Direct3D.Mesh));
              
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[11].Add(new MeshObject(44, device, ThreeDPrimarys[11], newCrowns[43] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[11].Add(new MeshObject(44, device, ThreeDPrimarys[11], newRoots[43] as Microsoft.DirectX.Direct3D.Mesh));
               
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[12].Add(new MeshObject(45, device, ThreeDPrimarys[12], newCrowns[44] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[12].Add(new MeshObject(45, device, ThreeDPrimarys[12], newRoots[44] as Microsoft.DirectX.Direct3D.Mesh));
               
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[13].Add(new MeshObject(46, device, ThreeDPrimarys[13], newCrowns[45] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[13].Add(new MeshObject(46, device, ThreeDPrimarys[13], newRoots[45] as Microsoft.DirectX.Direct3D.Mesh));
               
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[14].Add(new MeshObject(47, device, ThreeDPrimarys[14], newCrowns[46] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[14].Add(new MeshObject(47, device, ThreeDPrimarys[14], newRoots[46] as Microsoft.DirectX.Direct3D.Mesh));
               
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[15].Add(new MeshObject(48, device, ThreeDPrimarys[15], newCrowns[47] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[15].Add(new MeshObject(48, device, ThreeDPrimarys[15], newRoots[47] as Microsoft.DirectX.Direct3D.Mesh));

                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[16].Add(new MeshObject(49, device, ThreeDPrimarys[16], newCrowns[48] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[16].Add(new MeshObject(49, device, ThreeDPrimarys[16], newRoots[48] as Microsoft.DirectX.Direct3D.Mesh));
               
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[17].Add(new MeshObject(50, device, ThreeDPrimarys[17], newCrowns[49] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[17].Add(new MeshObject(50, device, ThreeDPrimarys[17], newRoots[49] as Microsoft.DirectX.Direct3D.Mesh));
                
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[18].Add(new MeshObject(51, device, ThreeDPrimarys[18], newCrowns[50] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[18].Add(new MeshObject(51, device, ThreeDPrimarys[18], newRoots[50] as Microsoft.DirectX.Direct3D.Mesh));
               
                m_primarytoothlist.Add(new MeshGroup(device, 2));
                m_primarytoothlist[19].Add(new MeshObject(52, device, ThreeDPrimarys[19], newCrowns[51] as Microsoft.DirectX.Direct3D.Mesh));
                m_primarytoothlist[19].Add(new MeshObject(52, device, ThreeDPrimarys[19], newRoots[51] as Microsoft.DirectX.Direct3D.Mesh));
            }
        }
        /// <summary>
        /// Writes a square of four vertices centred on the origin in the Z = 0 plane, with
        /// half-width size and every normal along +Z. The array must have at least four elements,
        /// and only indices 0 to 3 are written. Field writes through backStop[i] change the array's
        /// own struct elements in place. With size 5 the corners are (-5,-5), (5,-5), (-5,5) and
        /// (5,5).
        /// </summary>
        private void FillPNT(ref CustomVertex.PositionNormalTextured[] backStop, int size, Vector3 basePosition)
        {
            // Vertex 0 is the bottom-left corner. The int size is converted to float, so size 5
            // gives X = -5.0 and Y = -5.0.
            backStop[0].X = -size;
            backStop[0].Y = -size;
            backStop[0].Z = 0;
            // Texture U runs opposite to X: it is 1 at the left edge and 0 at the right, so the
            // image is mirrored horizontally against the X axis. V is 1 at the bottom (Y = -size)
            // and 0 at the top.
            backStop[0].Tu = 1;
            backStop[0].Tv = 1;
            // The normal (0, 0, 1) is the same for all four corners, as a flat face needs.
            backStop[0].Nx = 0.0f;
            backStop[0].Ny = 0.0f;
            backStop[0].Nz = 1.0f;

            // Vertex 1 is bottom-right, with U = 0 and V = 1.
            backStop[1].X = size;
            backStop[1].Y = -size;
            backStop[1].Z = 0;
            backStop[1].Tu = 0;
            backStop[1].Tv = 1;
            backStop[1].Nx = 0.0f;
            backStop[1].Ny = 0.0f;
            backStop[1].Nz = 1.0f;

            // Vertex 2 is top-left. The order bottom-left, bottom-right, top-left, top-right is
            // the zigzag that a four-vertex triangle strip turns into triangles (0,1,2) and
            // (1,2,3), together covering the square.
            backStop[2].X = -size;
            backStop[2].Y = size;
            backStop[2].Z = 0;
            backStop[2].Tu = 1;
            backStop[2].Tv = 0;
            backStop[2].Nx = 0.0f;
            backStop[2].Ny = 0.0f;
            backStop[2].Nz = 1.0f;

            // Vertex 3 is top-right, with U = 0 and V = 0, the opposite texture corner from vertex
            // 0.
            backStop[3].X = size;
            backStop[3].Y = size;
            backStop[3].Z = 0;
            backStop[3].Tu = 0;
            backStop[3].Tv = 0;
            backStop[3].Nx = 0.0f;
            backStop[3].Ny = 0.0f;
            backStop[3].Nz = 1.0f;
        }
        /// <summary>
        /// Draws one frame. It clears colour and depth, then brackets a single theView.Render call
        /// between BeginScene and EndScene. One of two drawing modes is chosen on every call from
        /// OpeningMouth and the current level.
        /// </summary>
        protected void Render(int Width, int Height)
        {
            // Background colour, passed to Clear as a packed integer.
            int iBgColor = 0x152A6E;
            // Target and depth buffer are both cleared, depth to 1.0, the far end of the 0 to 1
            // depth range, so nothing from the previous frame occludes this one. The stencil value
            // 0 has no effect, because the stencil flag is not set.
            device.Clear(ClearFlags.Target | ClearFlags.ZBuffer, iBgColor, 1.0f, 0);
            // Drawing calls on the device must come between BeginScene and EndScene; the EndScene
            // below closes the scene opened here.
            device.BeginScene();
            // The rotation mode is used only when both conditions hold. OpeningMouth in ArchView,
            // for example, still takes the else branch.
            if (OpeningMouth && m_currentLevel == ELevel.ThreeDView)
            {
                // Passes the current rotation axis, rotation amount and transparency, so this mode
                // draws from those fields rather than from the bounds.
                theView.Render(m_rotationAxis, m_rotation, m_transparency);
            }
            else
            {
                // Passes the visible extent derived from the bounds: width is right minus left and
                // height is bottom minus top. For example, left 100, right 500, top 50 and bottom
                // 350 give 400 by 300. Equal bounds give a zero extent.
                theView.Render(m_rightBound - m_leftBound, m_bottomBound - m_topBound);
            }
            
            device.EndScene();
                      
        }
        /// <summary>
        /// Entry point for drawing a frame. It checks the active and ready flags, waits briefly
        /// while the device is marked lost, then hands off to Render3DEnvironment. Any exception is
        /// caught and written to the console, so a failing frame never reaches the caller.
        /// </summary>
        internal void FullRender()
        {
            // If either flag is false the call does nothing and returns at once.
            if (active && ready)
            {
                try
                {
                    // deviceLost is only read here, never changed.
                    if (deviceLost)
                    {
                        // Blocks the calling thread for 100 ms on each call while the flag is set,
                        // which spaces out repeated calls during that state.
                        Thread.Sleep(100);
                    }
                    // active is read again after the possible sleep, so a change made to it
                    // meanwhile by other code stops this render.
                    if (active)
                    {
                        // The call is made whether or not deviceLost is still set after the sleep.
                        Render3DEnvironment();
                    }

                }
                catch (System.Exception ex)
                {
                    // Only the message is written, with an "[E]" prefix, and the stack trace is
                    // dropped. The method then returns normally, and the next call runs the same
                    // checks again.
                    Console.WriteLine("[E]Unable to render 3D chart : " + ex.Message);
                }

            }
        }
    }
}
