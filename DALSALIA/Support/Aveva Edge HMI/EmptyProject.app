; HMI project of a new project (empty); CProject.CreateNewProject copies it to HMI\<Name>.app for projects with the Aveva Edge option.
