/*
 * Loads the driving-rules question database from a password-protected zip pack and exposes it as
 * configurations of questions, categories and HTML pages. LoadAll first tries ReadResourcesOnline,
 * which asks a remote manifest whether a newer pack exists, downloads it or reuses a cached copy;
 * if that loads nothing, ReadResources opens the pack embedded in the assembly. Both paths end in
 * PostLoadFiles, which unpacks every entry, builds one ConfigurationItem per configuration file
 * with its page tree, sorted questions and category list, then picks the active configuration.
 * After isLoaded becomes true, later loads only report completion, and GetItemsAsync serves the
 * active configuration's questions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using teacher.module.Models;
using teacher.module.Services;
using Newtonsoft.Json;
using teacher.module.Extensions;
using Xamarin.Essentials;
using Ionic.Zip;
using Acr.UserDialogs;
using Xamarin.Forms;
using System.Globalization;
using System.Text;

namespace teacher.Services
{
	/// <summary>
	/// Источник данных для вопросов ПДД
	/// </summary>
	public class MockDataStore: IDataStore
	{
		/// <summary>
		/// Manifest for online database
		/// </summary>
		public class DatabaseManifest
		{
			/// <summary>
			/// ReadResourcesOnline downloads nothing when the running app version appears here or
			/// is below supportedVersion; databaseVersion is compared with the locally cached pack
			/// version.
			/// </summary>
			public List<string> outdatedVersions = new List<string>();
			public string supportedVersion;
			public int databaseVersion;
		}

		/// <summary>
		/// One folder node of a configuration's page tree: pages holds pages whose path ends at
		/// this folder, childs holds subfolders, which SortFolder orders by name.
		/// </summary>
		public class TreeBrunch
		{
			public string folder;
			public List<PageItem> pages = new List<PageItem>();
			public List<TreeBrunch> childs = new List<TreeBrunch>();
		};

		/// <summary>
		/// Item of configuration pack for each driving school database
		/// </summary>
		public class ConfigurationItem
		{
			public bool hasComments = false;
			public bool hasImages = false;
			public Configuration cfg;
			/// <summary>
			/// Filled by PostLoadFiles from the question package whose key is pagesRootFolder plus
			/// "/" plus dbFilename.
			/// </summary>
			public List<QuestionItem> items = new List<QuestionItem>();
			public List<QuestionCategory> categories = new List<QuestionCategory>();
			/// <summary>
			/// Its folder is set to cfg.pagesRootFolder, so every lookup path is prefixed with that
			/// name before walking the tree.
			/// </summary>
			public TreeBrunch pageRoot = new TreeBrunch();
			public List<PageItem> allPages = new List<PageItem>();

			/// <summary>
			/// Per-mask cache for ItemTypeHasMultipleCategories; it is never cleared, so it keeps
			/// the answer from the first call for each mask.
			/// </summary>
			Dictionary<QuestionTypeMask, bool> itemTypeCatCount = new Dictionary<QuestionTypeMask, bool>();
			public ConfigurationItem( Configuration cfg )
			{
				this.cfg = cfg;
			}

			/// <summary>
			/// Matches the numeric mask value exactly against the configured item types and returns
			/// "undefined" when none matches.
			/// </summary>
			public string ItemTypeToString( QuestionTypeMask itemType )
			{
				TypeItem ret = cfg.itemTypes.Find( x => x.mask == (int)itemType );
				if ( ret == null )
					return "undefined";
				return ret.name;
			}

			/// <summary>
			/// Walks the tree one path section at a time; with pageRoot.folder "pages" and
			/// "a/b.html" the sections are pages, a, b: the root matches, the walk steps into child
			/// "a", and at the second-to-last section it returns the page named "b"; any missing
			/// section yields null.
			/// </summary>
			public PageItem GetPage( string fullFileName )
			{
				string[] sections = ( pageRoot.folder + "/" + fullFileName.Replace( ".html", "" ) ).Split( '/' );
				var child = pageRoot;
				for ( int i = 0; i < sections.Length; i++ )
				{
					if ( child.folder == sections[i] )
					{
						if ( i == sections.Length - 2 )
							return child.pages.Find( x => x.filename == sections[i + 1] );
						else
						{
							var found = child.childs.Find( t => t.folder == sections[i + 1] );
							if ( found == null )
								return null;
							child = found;
						};
					}
					else
						return null;
				}
				return null;
			}

			/// <summary>
			/// Performs the same tree walk as GetPage, stripping ".html" and prefixing the root
			/// folder.
			/// </summary>
			public PageItem GetPageByName( string name )
			{
				string[] sections = ( pageRoot.folder + "/" + name.Replace( ".html", "" ) ).Split( '/' );
				var child = pageRoot;
				for ( int i = 0; i < sections.Length; i++ )
				{
					if ( child.folder == sections[i] )
					{
						if ( i == sections.Length - 2 )
							return child.pages.Find( x => x.filename == sections[i + 1] );
						else
						{
							var found = child.childs.Find( t => t.folder == sections[i + 1] );
							if ( found == null )
								return null;
							child = found;
						};
					}
					else
						return null;
				}
				return null;
			}

			/// <summary>
			/// Does the category usually have subcategories
			/// </summary>
			public bool ItemTypeHasMultipleCategories( QuestionTypeMask mask )
			{
				// The answer is cached per mask after the first computation.
				if ( itemTypeCatCount.TryGetValue( mask, out bool val ) )
					return val;

				// Counts changes of mask between consecutive matching categories, not distinct
				// masks: for masks A, A, B under A|B the count is 2, so the result is true, while
				// A, B, A would count 3.
				QuestionTypeMask last = QuestionTypeMask.None;
				var def = 0;
				categories.ForEach( x =>
				{
					if ( mask.HasFlag( x.mask ) )
					{
						if ( last != x.mask )
							def++;
						last = x.mask;
					}
				} );
				return itemTypeCatCount[mask] = def > 1;
			}

			/// <summary>
			/// Default count of subcategories in category
			/// </summary>
			public int GetItemTypeCategoriesCount( QuestionTypeMask mask )
			{
				// Same consecutive-change count as ItemTypeHasMultipleCategories, recomputed on
				// each call without the cache.
				QuestionTypeMask last = QuestionTypeMask.None;
				var def = 0;
				categories.ForEach( x =>
				{
					if ( mask.HasFlag( x.mask ) )
					{
						if ( last != x.mask )
							def++;
						last = x.mask;
					}
				} );
				return def;
			}

			/// <summary>
			/// Returns a folder node rather than a page; for "a" the sections are rootFolder and
			/// "a", so the root's child "a" is returned, or null if any section is missing.
			/// </summary>
			public TreeBrunch GetFolder( string path )
			{
				string[] sections = ( pageRoot.folder + "/" + path.Replace( "/", "/" ) ).Split( '/' );
				var child = pageRoot;
				for ( int i = 0; i < sections.Length; i++ )
				{
					if ( child.folder == sections[i] )
					{
						if ( i == sections.Length - 2 )
							return child.childs.Find( x => x.folder == sections[i + 1] );
						else
						{
							var found = child.childs.Find( t => t.folder == sections[i + 1] );
							if ( found == null )
								return null;
							child = found;
						};
					}
					else
						return null;
				}
				return null;
			}
		}

		/// <summary>
		/// Dictionary containing all known files
		/// </summary>
		public readonly Dictionary<string, ZipEntry> files = new Dictionary<string, ZipEntry>();

		/// <summary>
		/// List containing all configurations
		/// </summary>
		public readonly List<ConfigurationItem> configList = new List<ConfigurationItem>();

		/// <summary>
		/// Resource configuration
		/// </summary>
		public ConfigurationItem config = null;

		/// <summary>
		/// Triggered when database pack is loaded
		/// </summary>
		public event Action onPostLoadFiles;

		/// <summary>
		/// It is possible to search for database
		/// </summary>
		public bool isLoaded { get; private set; } = false;

		//URL for online database repo
		static string databaseURL { get { return ProjectSettings.databaseURL; } }
		/// <summary>
		/// Settings pass-throughs; Sha1Key below is the seed of the zip entry password built in
		/// PostLoadFiles.
		/// </summary>
		public static string appConfigURL { get { return ProjectSettings.appConfigURL; } }

		static string Sha1Key { get { return ProjectSettings.uniKey; } }

		public static string androidMarketURL { get { return ProjectSettings.androidMarketURL; } }
		public static string iosMarketURL { get { return ProjectSettings.iosMarketURL; } }

		/// <summary>
		/// Loading embedded resource databases
		/// </summary>
		/// <param name="onProcess"></param>
		public async Task ReadResources( Action<float, string> onProcess )
		{
			// Once a configuration is chosen, only completion is reported and no pack is read
			// again.
			if ( config != null )
			{
				onProcess?.Invoke( 1, "OK" );
				return;
			}
			var assembly = IntrospectionExtensions.GetTypeInfo( typeof( MockDataStore ) ).Assembly;
			// Exactly one embedded resource must end with ".db1"; Single throws when there are
			// none or several.
			var name = assembly.GetManifestResourceNames().Single( str => str.EndsWith( ".db1" ) );
			var fs = assembly.GetManifestResourceStream( name );
			await PostLoadFiles( fs, onProcess );
		}

		/// <summary>
		/// Check online manifest for info about database updates in repository
		/// </summary>
		/// <param name="onResult"></param>
		async void OnlineCheckManifest( Action<bool, int> onResult )
		{
			// Reports the result through the callback rather than a return value; the callback's
			// own exceptions are swallowed on the success paths.
			HttpRequestMessage request = null;
			string manifestURL = databaseURL + "/" + "manifest.json";
			try
			{
				request = new HttpRequestMessage( HttpMethod.Get, manifestURL );
				try
				{
					// A short timeout, matching the roughly three-second wait in
					// ReadResourcesOnline.
					var http = new HttpClient() { Timeout = TimeSpan.FromSeconds( 3 ) };
					HttpResponseMessage response = await http.SendAsync( request );
					string stringData = await response.Content.ReadAsStringAsync();
					if ( response.IsSuccessStatusCode )
					{
						var manifest = JsonConvert.DeserializeObject<DatabaseManifest>( stringData );
						if ( manifest != null )
						{
							// A listed or too-old app version reports failure, so no new pack is
							// downloaded for it.
							if ( manifest.outdatedVersions.Contains( VersionTracking.CurrentVersion ) || VersionComparer.Compare( VersionTracking.CurrentVersion, manifest.supportedVersion ) < 0 )
							{
								try
								{
									onResult( false, -1 );
								}
								catch { }
								return;
							}
							try
							{
								onResult( true, manifest.databaseVersion );
							}
							catch { }
							return;
						}
					}
				}
				finally { if ( request != null ) request.Dispose(); }
			}
			catch { }
			// Reached on network errors, non-success status codes or an empty manifest.
			onResult( false, -1 );
		}

		public async Task<bool> ReadResourcesOnline( Action<float, string> onProcess )
		{
			if ( config != null )
			{
				onProcess?.Invoke( 1, "OK" );
				return false;
			}
			onProcess?.Invoke( 0, "Connecting..." );
			var httpClient = new HttpClient();
			// manifestVersionRemote starts equal to the cached version, so a failed or late
			// manifest check never triggers a download.
			var localVersion = Prefs.GetCacheVersion();
			var manifestVersionRemote = localVersion;

			var cacheFileName = System.IO.Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ), "apppack.bin" );
			bool connectStop = false;
			DateTime oldTime = DateTime.Now;
			// The callback sets the captured flag and version; the loop below stops it after about
			// three seconds even if the manifest never answers.
			OnlineCheckManifest( (result, version) =>
			{
				if ( result )
					manifestVersionRemote = version;
				connectStop = true;
			} );
			while ( !connectStop )
			{
				if ( ( ( DateTime.Now ) - oldTime ).TotalSeconds > 3 )
					connectStop = true;
				await Task.Delay( 200 );
			}
			try
			{
				// Downloads only when the remote pack is newer than both the cached pack and the
				// built-in default version.
				if ( manifestVersionRemote > localVersion && manifestVersionRemote > ProjectSettings.defaultDatabaseVersion )
				{
					httpClient = new HttpClient();
					// The download goes to a ".part" file, so the previous cache file stays intact
					// until the new pack has loaded.
					var fs = new FileStream( cacheFileName + ".part", FileMode.Create );
					try
					{
						httpClient.Timeout = new TimeSpan( 0, 15, 0 );
						var format = CultureInfo.CurrentCulture.Clone() as CultureInfo;
						format.NumberFormat.NumberDecimalSeparator = ".";
						// Download progress fills 0 to 0.75 of the bar and pack processing the
						// remaining 0.25, with sizes shown in megabytes using a dot as decimal
						// separator.
						await httpClient.DownloadAsync( databaseURL + "/" + "apppack.bin", fs, ( p, bytes, size ) =>
						{
							onProcess.Invoke( 0.75f * p, $"Download {( bytes / 1024f / 1024f ).ToString( "#0.00", format )} of {( size / 1024f / 1024f ).ToString( "#0.00", format )} Mb" );
						} );
					}
					catch
					{
						fs = new FileStream( cacheFileName + ".part1", FileMode.Create );
					}
					// An empty stream means nothing was downloaded, and the code falls through to
					// the cached copy.
					if ( fs.Length > 0 )
					{
						try
						{
							await PostLoadFiles( fs, ( p, s ) => onProcess.Invoke( 0.75f + p * 0.25f, s ) );
						}
						catch
						{
							// A pack that fails to load leaves partly filled lists, which are
							// cleared so later loading starts from empty.
							configList.Clear();
							files.Clear();
							return false;
						}
						try
						{
							// The loaded ".part" file replaces the cache; if this fails the pack
							// is still in use but the cache version is not updated.
							System.IO.File.Delete( cacheFileName );
							System.IO.File.Move( cacheFileName + ".part", cacheFileName );
						}
						catch
						{
							return true;
						}
						Prefs.SetCacheVersion( manifestVersionRemote );
						return true;
					}
					else
					{
						fs.Dispose();
					}
				}
			}
			catch
			{ }
			// Reuses the cached pack only when its recorded version is newer than the built-in
			// default.
			if ( System.IO.File.Exists( cacheFileName ) && localVersion > -1 && localVersion > ProjectSettings.defaultDatabaseVersion )
			{
				try
				{
					await PostLoadFiles( new MemoryStream( System.IO.File.ReadAllBytes( cacheFileName ) ), ( p, s ) => onProcess.Invoke( p, s ) );
				}
				catch
				{
					return false;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Process every read resource packages
		/// </summary>
		async Task PostLoadFiles( Stream fs, Action<float, string> onProcess )
		{
			// Only the first successful pack is processed; later calls just report completion.
			if ( isLoaded )
			{
				onProcess?.Invoke( 1, "OK" );
				return;
			}

			fs.Position = 0;
			var lastUITicksCount = Environment.TickCount;
			// Entry names are read with code page 866.
			zip = ZipFile.Read( fs, new ReadOptions { Encoding = Encoding.GetEncoding( 866 ) } );
			// The zip password is the settings key repeated twice.
			var password = Sha1Key + Sha1Key;
			Dictionary<string, List<QuestionItem>> qcat = new Dictionary<string, List<QuestionItem>>();
			List<PageItem> htmlpages = new List<PageItem>();
			string root = "";

			//detect preffix of all internal pacjage files
			foreach ( ZipEntry item in zip )
			{
				// The directory of the config.json entry is the common prefix that is stripped
				// from every other entry path below.
				if ( item.FileName.EndsWith( "config.json" ) )
				{
					root = Path.GetDirectoryName( item.FileName );
					break;
				}
			}

			//Process all internal resource files
			int processedCount = 0;
			foreach ( ZipEntry item in zip )
			{
				processedCount++;
				// Progress is reported at most every 500 ms, as the square of the processed
				// fraction, yielding so the UI can update.
				int tickCount = Environment.TickCount;
				//Update UI with processing progress every 500ms
				if ( tickCount - lastUITicksCount > 500 )
				{
					lastUITicksCount = tickCount;
					var pp = ( ( float ) processedCount ) / ( ( float ) zip.Count );
					onProcess?.Invoke( pp * pp, "Inflate" );
					await Task.Yield();
					// Android gets an extra short delay so the interface can redraw.
					if ( Device.RuntimePlatform == Device.Android )
						await Task.Delay( 25 );
				}
				if ( !item.IsDirectory )
				{
					//Database resource file
					if ( item.FileName.EndsWith( ".qst" ) )
					{
						try
						{
							using ( MemoryStream ms = new MemoryStream() )
							{
								item.ExtractWithPassword( ms, password );
								ms.Position = 0;
								var package = JsonConvert.DeserializeObject( Encoding.UTF8.GetString( ms.ToArray() ), typeof( QuestionPackage ) ) as QuestionPackage;
								// With root "pack", entry "pack/pdd/db.qst" gives key "pdd/db",
								// which matches a configuration whose pagesRootFolder is "pdd" and
								// dbFilename "db"; several files with the same key are merged, and
								// unreadable files are skipped.
								var key = ( Path.GetDirectoryName( item.FileName.Substring( root.Length + 1 ) ) + "/" + Path.GetFileName( item.FileName ) ).Replace( ".qst", "" );
								if ( !qcat.ContainsKey( key ) )
								{
									qcat.Add( key, new List<QuestionItem>() );
								}
								qcat[key].AddRange( package.items );
							}
						}
						catch
						{

						}
					}
					//Database configuration file
					else if ( item.FileName.EndsWith( ".cfg" ) )
					{
						using ( MemoryStream ms = new MemoryStream() )
						{
							item.ExtractWithPassword( ms, password );
							ms.Position = 0;
							// Each ".cfg" entry becomes a separate ConfigurationItem, in zip
							// order.
							var conf = JsonConvert.DeserializeObject( Encoding.UTF8.GetString( ms.GetBuffer() ), typeof( Configuration ) ) as Configuration;
							configList.Add( new ConfigurationItem( conf ) );
						}
					}
					//Internal resource html page
					else if ( item.FileName.EndsWith( ".txc" ) )
					{
						using ( MemoryStream ms = new MemoryStream() )
						{
							item.ExtractWithPassword( ms, password );
							ms.Position = 0;
							using ( var ss = new StreamReader( ms ) )
							{
								// A ".txc" entry starts with a line holding the length of a JSON
								// header; that many characters are read as the PageItem, and the
								// rest of the stream is its HTML; entries without a numeric first
								// line are skipped.
								var size = ss.ReadLine();
								var sizeNum = 0;
								if ( int.TryParse( size, out sizeNum ) )
								{
									PageItem page = JsonConvert.DeserializeObject<PageItem>( ReadBlock( ss, int.Parse( size ) ) );
									page.html = ss.ReadToEnd();
									// The page path is relative to the pack root with forward
									// slashes and still starts with the configuration root folder
									// here; it is trimmed later.
									page.path = Path.GetDirectoryName( item.FileName.Substring( root.Length + 1 ) ).Replace( @"\", "/" );
									page.filename = Path.ChangeExtension( Path.GetFileName( item.FileName ), null );
									htmlpages.Add( page );
								}
							}
						}
					}
					else
					{
						//Pack internal resources to combining path form and to dictionary
						string pkey = Path.GetDirectoryName( item.FileName.Substring( root.Length + 1 ) ) + "/" + Path.GetFileName( item.FileName );
						// Every other entry is kept by relative path for later extraction;
						// Dictionary.Add throws if two entries give the same key.
						pkey = pkey.Replace( "\\", "/" );
						files.Add( pkey, item );
					}
				}
			}

			//Build Tree of Pages from all resources to search faster
			htmlpages.Sort( ( l, r ) =>
			{
				// The page order difference, scaled by 10000, outweighs the secondary comparison,
				// so pages are grouped by order first.
				var res = l.order.CompareTo( r.order ) * 10000;
				// Only digits and dots of shortName are compared, so "Part 3." becomes "3." and
				// then "3" after trailing dots are trimmed; a name without digits counts as
				// "000000" unless both lack digits, which falls back to a string comparison.
				var ld = new string( l.shortName.Where( c => char.IsDigit( c ) || c == '.' ).ToArray() );
				var rd = new string( r.shortName.Where( c => char.IsDigit( c ) || c == '.' ).ToArray() );
				if ( string.IsNullOrEmpty( ld ) && string.IsNullOrEmpty( rd ) )
				{
					return l.shortName.CompareTo( r.shortName ) + res;
				}
				while ( rd.EndsWith( "." ) )
					rd = rd.Remove( rd.Length - 1 );
				if ( string.IsNullOrEmpty( rd ) )
					rd = "000000";
				while ( ld.EndsWith( "." ) )
					ld = ld.Remove( ld.Length - 1 );
				if ( string.IsNullOrEmpty( ld ) )
					ld = "000000";
				NumericVersionComparer vc = new NumericVersionComparer();
				return vc.Compare( ld, rd ) + res;
			} );
			bool disableAlert = false;
			//Build Tree for configuration Root Folders
			configList.ForEach( x =>
			{
				// Both page trees are built from the full, unstripped paths, so this pass must run
				// for every configuration before the next pass trims paths on the shared page
				// objects.
				x.pageRoot.folder = x.cfg.pagesRootFolder;
				x.allPages = htmlpages.FindAll( p => p.path.StartsWith( x.pageRoot.folder ) );
				if ( !disableAlert )
					x.allPages.ForEach( xd =>
					{
						// Shows an alert when two pages under this root share a non-empty id.
						if ( !string.IsNullOrEmpty( xd.id ) && x.allPages.Count( t => t.id == xd.id ) > 1 )
							UserDialogs.Instance.Alert( "ОШИБКА! Найден дубликат ID пункта в страницах! Исправьте перед выпуском программы!" );
					} );
				htmlpages.ForEach( xd =>
				{
					// A page is added only if its first path section equals the root folder; with
					// root "pages" and path "pages/a/b" it lands in root, then a, then b, creating
					// missing folders on the way.
					var child = x.pageRoot;
					//Separate section of page address
					string[] sections = xd.path.Split( '/' );
					for ( int i = 0; i < sections.Length; i++ )
					{
						if ( child.folder == sections[i] )
						{
							//If found name match and its last section - it is page destination
							if ( i == sections.Length - 1 )
							{
								child.pages.Add( xd );
							}
							//Else it is a container folder
							else
							{
								var found = child.childs.Find( t => t.folder == sections[i + 1] );
								if ( found == null )
								{
									found = new TreeBrunch() { folder = sections[i + 1] };
									child.childs.Add( found );
								}
								child = found;
							};
						}
						else
							break;
					}
				} );
				// Only folders are sorted; pages keep the order from the sort above.
				SortFolder( x.pageRoot );
			} );
			// Trims the root folder from page paths: "pages/a" becomes "a" and "pages" becomes
			// empty.
			configList.ForEach( (x) =>
			{
				if ( !string.IsNullOrEmpty( x.cfg.pagesRootFolder ) )
				{
					var allPages = htmlpages.FindAll( p => p.path.StartsWith( x.cfg.pagesRootFolder ) );
					allPages.ForEach( xd =>
					{
						//Remove root section of paths from all pages (internal package path)
						if ( xd.path == x.cfg.pagesRootFolder )
							xd.path = string.Empty;
						else
							xd.path = xd.path.Substring( x.cfg.pagesRootFolder.Length + 1 );
					} );
				}
			} );
			//Build Packages
			configList.ForEach( local =>
			{
				//Find question package of the configuration and prefix its images with the root folder
				string qp = local.cfg.pagesRootFolder + "/" + local.cfg.dbFilename;
				// A configuration without a matching question package keeps an empty item list and
				// no categories.
				if ( qcat.ContainsKey( qp ) )
				{

					// Items are copied into a new list so sorting here does not reorder the shared
					// package list.
					local.items = new List<QuestionItem>( qcat[qp] );
					local.items.Sort( ( QuestionItem left, QuestionItem right ) =>
					{
						// Orders numerically when both order values parse as numbers, otherwise by
						// string comparison.
						if ( double.TryParse( left.order.ToString(), out double lnum ) && double.TryParse( right.order.ToString(), out double rnum ) )
							return lnum.CompareTo( rnum );
						return string.Compare( left.order.ToString(), right.order.ToString() );
					} );
					local.items.ForEach( x =>
					{
						if ( !string.IsNullOrEmpty( x.image ) )
						{
							// Image paths are prefixed with the root folder so they match keys in
							// files.
							x.image = local.cfg.pagesRootFolder + "/" + x.image;
							local.hasImages = true;
						}
						if ( !string.IsNullOrEmpty( x.comment ) )
						{
							local.hasComments = true;
						}
					} );
					foreach ( var item in local.items )
					{
						// Categories are collected once per mask and name pair, in item order,
						// with shortCategory defaulting to the full category name.
						if ( item.shortCategory == null )
							item.shortCategory = item.category;
						//Collect categories list of discovered in configured directory packages
						if ( !local.categories.Exists( x => x.mask == item.itemType && x.name == item.category ) )
						{
							local.categories.Add( new QuestionCategory() { name = item.category, shortName = item.shortCategory, mask = item.itemType } );
						}
					}
				}
				// Gives each category an index from 0 among the categories with exactly the same
				// mask.
				foreach ( var item in Enum.GetValues( typeof( QuestionTypeMask ) ) )
				{
					//Index categories inside each mask
					List<QuestionCategory> itc = local.categories.FindAll( x => x.mask == ( QuestionTypeMask ) item );
					for ( int i = 0; i < itc.Count; i++ )
					{
						itc[i].index = i;
					}
				}
			} );
			//Detect saved configuration for found databases
			config = configList.Find( x => x.cfg.dbInternalName == Prefs.GetDbName() );
			// Prefers the saved configuration, then the one marked default, then the first;
			// configList[0] throws when the pack held no configuration.
			if ( config == null )
			{
				config = configList.Find( x => x.cfg.isDefault );
				if ( config == null )
					config = configList[0];
			}
			// Stores the chosen name so the next start selects the same configuration.
			Prefs.SetDbName( config.cfg.dbInternalName );
			isLoaded = true;
			onPostLoadFiles?.Invoke();
		}

		/// <summary>
		/// Read internal block data
		/// </summary>
		string ReadBlock( StreamReader sr, int count )
		{
			// Reads up to count characters in buffer-sized chunks: for 5000, it reads 4096,
			// leaving 904, then 904 more, and stops when count is no longer positive or the stream
			// ends.
			string res = "";
			var rr = 0;
			do
			{
				rr = sr.ReadBlock( readerBlock, 0, Math.Min( count, readerBlock.Length ) );
				res += new string( readerBlock, 0, rr );
				count -= readerBlock.Length;
			} while ( rr > 0 && count > 0 );
			return res;
		}
		/// <summary>
		/// Reused by every ReadBlock call, so that method is not safe to run concurrently.
		/// </summary>
		char[] readerBlock = new char[4096];

		/// <summary>
		/// Sort Tree structure inside by folder name
		/// </summary>
		void SortFolder( TreeBrunch folder )
		{
			// Recursively orders subfolders by name at every level.
			folder.childs.Sort( ( l, r ) => l.folder.CompareTo( r.folder ) );
			folder.childs.ForEach( SortFolder );
		}

		/// <summary>
		/// Questions of the current configuration
		/// </summary>
		public async Task<IEnumerable<QuestionItem>> GetItemsAsync( bool forceRefresh = false )
		{
			// Ignores forceRefresh and returns the active configuration's list itself; a load must
			// have set config first.
			return await Task.FromResult( config.items );
		}

		/// <summary>
		/// Keeps the opened pack, to which the ZipEntry objects in files belong.
		/// </summary>
		public ZipFile zip;
		/// <summary>
		/// Load repository online and only then offline
		/// </summary>
		public async Task LoadAll( Action<float, string> onProcess )
		{
			// A false result from the online path means nothing was loaded, so the embedded pack
			// is read instead.
			if ( !await ReadResourcesOnline( onProcess ) )
				await ReadResources( onProcess );
		}
	}
}
