/*
 * Each update applies damped scrolling and counts a delay down; when it hits zero with a selection
 * in the current row, deeper rows are cleared and the item activated.
 */
using UnityEngine;





public partial class MenuLayout{public void OnUpdate()
{ApplyScrollPhysicsDamped();if(DelayTimer>0)
{DelayTimer--;if(DelayTimer==0&&SelectedIndices[SelectedIndex]!=-1)
{
GameHelper.LogDebugMessage("curr level = "+SelectedIndex.ToString()+" level= "+LastRow.ToString());
if(SelectedIndex>=LastRow)
{
MainMenuScreen3.GetInstance().MenuLevel=SelectedIndex;
MainMenuScreen3.GetInstance().SelectedIndex=SelectedIndices[SelectedIndex];
MainMenuScreen3.GetInstance().ActivateSelectedItem();
return;
}
// Labels below the selected row are dropped, so SelectedIndex 1 with LastRow 3 clears rows 2 and
// 3.
for(int aa=SelectedIndex+1;aa<=LastRow;aa++)
{RowLabels[aa]=null;}
LastRow=SelectedIndex;
ComputeLayoutCentered();
MainMenuScreen3.GetInstance().MenuLevel=SelectedIndex;
MainMenuScreen3.GetInstance().SelectedIndex=SelectedIndices[SelectedIndex];
MainMenuScreen3.GetInstance().ActivateSelectedItem();
}}
}}
