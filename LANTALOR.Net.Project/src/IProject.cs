/*
 * Declares the build operation a project implements, reporting success as bool.
 */
namespace LANTALOR.Net.Project
{
    public interface IProject
	{
        bool Build();

	}
}
