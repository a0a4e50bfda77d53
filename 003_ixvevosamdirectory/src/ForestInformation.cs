/*
 * Plain holder for a forest's name, functional mode and domain names.
 */
using System;
using System.DirectoryServices.ActiveDirectory;

namespace ixvevo.sam.directory
{
	public class ForestInformation
	{
		public String Name;
		public ForestMode Mode;
		public String[] Domains;

		public ForestInformation()
		{
		}
	}
}
