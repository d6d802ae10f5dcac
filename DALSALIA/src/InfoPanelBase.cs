/*
 * Base user control for info panels that keeps the current project and its DataWorks for
 * subclasses. It receives the project center's resize notifications through overridable handlers
 * that do nothing by default; Initialize hooks the events and Setup supplies the project.
 */
using System.Windows.Forms;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Project;

namespace DALSALIA
{
    public class InfoPanelBase : UserControl
    {
        protected CProject      Project;
        protected CDataWorks    DataWorks;

        public InfoPanelBase()
        {
            
        }

        public void Initialize(ProjectCenter projectCenter)
        {
            // Each handler is removed before it is added, so calling Initialize more than once
            // leaves one subscription per event rather than several.
            projectCenter.Resize_Event            -= new ProjectCenter.PanelCenterResizeHandler        (PanelResize      );
            projectCenter.Resize_Event            += new ProjectCenter.PanelCenterResizeHandler        (PanelResize      );

            projectCenter.ResizeBegin_Event       -= new ProjectCenter.PanelCenterResizeBeginHandler   (PanelResizeBegin );
            projectCenter.ResizeBegin_Event       += new ProjectCenter.PanelCenterResizeBeginHandler   (PanelResizeBegin );

            projectCenter.ResizeEnd_Event         -= new ProjectCenter.PanelCenterResizeEndHandler     (PanelResizeEnd   );
            projectCenter.ResizeEnd_Event         += new ProjectCenter.PanelCenterResizeEndHandler     (PanelResizeEnd   );
        }

        public virtual void Setup(CProject project)
        {
            Project = project;
            // Reads DataWorks from the project, so project must not be null.
            DataWorks = project.DataWorks;
        }

        public virtual void PanelResize()
        {

        }

        public virtual void PanelResizeBegin()
        {

        }

        public virtual void PanelResizeEnd()
        {

        }

    }
}
