/*
 * Delegate type for handlers of project-modified events.
 */
namespace Veltelio
{
    public delegate void ProjectModifiedEventHandler(object sender, ProjectModifiedEventArgs e);
}
