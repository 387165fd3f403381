/*
 * Stand-in for the OpenXRProvider native plug-in, the device and renderer bridge, which is not
 * rebuilt here. It loads the OpenXR loader library for real, keeps the interaction profiles that
 * the loader registers and logs them, and the render mode, through the managed logger. It also
 * exports EndSession, which plays the headset ending its session.
 */
#include <dlfcn.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

enum { LOG_INFO, LOG_WARNING, LOG_ERROR };

typedef void (*LogFunction)(int level, const char *message);
typedef void (*EventFunction)(void);

typedef struct Component
{
    char *actionName;
    char **paths;
    int pathCount;
    char *unityFeatureName;
    int type;
    struct Component *next;
} Component;

typedef struct UserPath
{
    char *localizedName;
    char *path;
    unsigned int characteristics;
    struct UserPath *next;
} UserPath;

typedef struct Extension
{
    char *name;
    struct Extension *next;
} Extension;

typedef struct Profile
{
    char *name;
    char *localizedName;
    char *path;
    Component *components;
    UserPath *userPaths;
    Extension *extensions;
    struct Profile *next;
} Profile;

static const char *componentTypes[] = {"Pose", "Bool", "Float", "Vector2", "Haptics"};
static const char *renderModes[] = {"SinglePass", "MultiPass"};

static LogFunction logger;
static EventFunction sessionStopping;
static EventFunction sessionExiting;
static void *library;
static Profile *profiles;

static void Log(int level, const char *format, ...)
{
    char message[2048];
    va_list args;
    va_start(args, format);
    vsnprintf(message, sizeof message, format, args);
    va_end(args);
    if (logger)
    {
        logger(level, message);
    }
}

static char *Copy(const char *text)
{
    return strdup(text ? text : "");
}

void SetLogger(LogFunction function)
{
    logger = function;
}

void SetEventSessionStopping(EventFunction function)
{
    sessionStopping = function;
}

void SetEventSessionExiting(EventFunction function)
{
    sessionExiting = function;
}

void *CreateInteractionProfile(const char *name, const char *localizedName, const char *path)
{
    Profile *profile = calloc(1, sizeof *profile);
    profile->name = Copy(name);
    profile->localizedName = Copy(localizedName);
    profile->path = Copy(path);
    profile->next = profiles;
    profiles = profile;
    Log(LOG_INFO, "Interaction profile %s (%s): %s", profile->name, profile->localizedName, profile->path);
    return profile;
}

void AddComponentPathToInteractionProfile(Profile *profile, const char *actionName, int pathCount,
                                                 const char **paths, const char *unityFeatureName, int type)
{
    Component *component = calloc(1, sizeof *component);
    char joined[1024] = "";
    component->actionName = Copy(actionName);
    component->paths = calloc(pathCount, sizeof *component->paths);
    component->pathCount = pathCount;
    for (int i = 0; i < pathCount; i++)
    {
        component->paths[i] = Copy(paths[i]);
        snprintf(joined + strlen(joined), sizeof joined - strlen(joined), "%s%s", i ? ", " : "", paths[i]);
    }
    component->unityFeatureName = Copy(unityFeatureName);
    component->type = type;
    component->next = profile->components;
    profile->components = component;
    Log(LOG_INFO, "%s component %s: %s -> %s (%s)", profile->name, component->actionName, joined,
        component->unityFeatureName, type >= 0 && type < 5 ? componentTypes[type] : "unknown type");
}

void AddUserPathToInteractionProfile(Profile *profile, const char *localizedName, const char *path,
                                            unsigned int characteristics)
{
    UserPath *userPath = calloc(1, sizeof *userPath);
    userPath->localizedName = Copy(localizedName);
    userPath->path = Copy(path);
    userPath->characteristics = characteristics;
    userPath->next = profile->userPaths;
    profile->userPaths = userPath;
    Log(LOG_INFO, "%s user path %s (%s): characteristics %u", profile->name, userPath->path,
        userPath->localizedName, characteristics);
}

void AddExtensionToInteractionProfile(Profile *profile, const char *extensionName)
{
    Extension *extension = calloc(1, sizeof *extension);
    extension->name = Copy(extensionName);
    extension->next = profile->extensions;
    profile->extensions = extension;
    Log(LOG_INFO, "%s extension %s", profile->name, extension->name);
}

void ResetInteractionProfiles(void)
{
    while (profiles)
    {
        Profile *profile = profiles;
        profiles = profile->next;
        while (profile->components)
        {
            Component *component = profile->components;
            profile->components = component->next;
            for (int i = 0; i < component->pathCount; i++)
            {
                free(component->paths[i]);
            }
            free(component->paths);
            free(component->actionName);
            free(component->unityFeatureName);
            free(component);
        }
        while (profile->userPaths)
        {
            UserPath *userPath = profile->userPaths;
            profile->userPaths = userPath->next;
            free(userPath->localizedName);
            free(userPath->path);
            free(userPath);
        }
        while (profile->extensions)
        {
            Extension *extension = profile->extensions;
            profile->extensions = extension->next;
            free(extension->name);
            free(extension);
        }
        free(profile->name);
        free(profile->localizedName);
        free(profile->path);
        free(profile);
    }
}

/* Loads the OpenXR loader and checks that it is one: it must export xrGetInstanceProcAddr. */
int LoadOpenXRLibrary(const char *path)
{
    if (library)
    {
        dlclose(library);
    }
    library = dlopen(path, RTLD_NOW | RTLD_LOCAL);
    if (!library)
    {
        Log(LOG_ERROR, "Cannot load OpenXR library %s: %s", path, dlerror());
        return 0;
    }
    if (!dlsym(library, "xrGetInstanceProcAddr"))
    {
        Log(LOG_ERROR, "%s is not an OpenXR loader: %s", path, dlerror());
        dlclose(library);
        library = NULL;
        return 0;
    }
    Log(LOG_INFO, "Loaded OpenXR library %s", path);
    return 1;
}

int UnloadOpenXRLibrary(void)
{
    if (!library)
    {
        Log(LOG_WARNING, "No OpenXR library is loaded");
        return 0;
    }
    dlclose(library);
    library = NULL;
    Log(LOG_INFO, "Unloaded OpenXR library");
    return 1;
}

int SetRenderMode(int mode)
{
    Log(LOG_INFO, "Render mode %s", mode >= 0 && mode < 2 ? renderModes[mode] : "unknown");
    return 1;
}

/* Plays the headset ending its session: the runtime reports stopping, then exiting. */
void EndSession(void)
{
    if (sessionStopping)
    {
        sessionStopping();
    }
    if (sessionExiting)
    {
        sessionExiting();
    }
}
