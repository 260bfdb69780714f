# make: builds the stand-ins in stubs/ and MyDrive; make test: also builds and runs the tests.
NUGET_PACKAGES ?= $(HOME)/.nuget/packages
XUNIT = $(NUGET_PACKAGES)/xunit.runner.console/2.9.3/tools/net452/xunit.console.exe

all:
	$(MAKE) -C stubs
	dotnet build MyDrive.csproj

test: all
	dotnet build tests/MyDrive.Tests.csproj
	xvfb-run -a mono $(XUNIT) tests/bin/Debug/net48/MyDrive.Tests.dll -parallel none -noshadow
